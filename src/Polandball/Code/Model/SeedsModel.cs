/*
 * Builds the game's fixed data once, in the constructor: four levels per attribute, each item's
 * array of upgrade models, the initial availability and bought values for every model, and the
 * checkpoint percentages. The items model stores an index into these upgrade arrays. The XML
 * stores copy the two initial dictionaries when their files are missing. Everything here is held
 * in memory; no code here reads or writes files.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using System.Collections.Generic;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model {
    /// <summary>
    /// The game's data: attribute levels, item upgrades, the initial availability and bought
    /// states derived from the upgrades, and the checkpoints.
    /// </summary>
    public class SeedsModel : ISeedsModel {
        //Ctor
        public SeedsModel() {
            this.InitializeAttributes();
            // Availability and bought states are derived from the upgrades.
            this.InitializeUpgrades();
            // InitializeAvailability and InitializeModelBought iterate g_PlayerUpgradesMap, so
            // calling them before InitializeUpgrades would dereference a null map.
            this.InitializeAvailability();
            this.InitializeModelBought();
            this.InitializeCheckPoints();
        }

        #region GettersSetters
        public Dictionary<UPGRADE_MODELS, int> g_InitialModelsAvailability { get; private set; }
        public Dictionary<UPGRADE_MODELS, int> g_InitialModelsBought { get; private set; }
        public Dictionary<PLAYER_ATTRIBUTES, Attribute[]> g_PlayerAttributesMap { get; private set; }
        public Dictionary<PLAYER_ITEMS, Upgrade[]> g_PlayerUpgradesMap { get; private set; }
        /// <summary>
        /// The only property with a public setter. GameModel's checkpoint code indexes this array,
        /// so replacing it changes the valid checkpoint range.
        /// </summary>
        public int[] CheckPointsPercetages { get; set; }
        #endregion

        #region Initializers
        public void InitializeAttributes() {
            // Values are percentages of the items' values: weight and drag fall as they improve.
            this.g_PlayerAttributesMap = new Dictionary<PLAYER_ATTRIBUTES, Attribute[]>();
            // Every attribute except NONE gets four levels, indexed 0 to 3. Level 0 is 100 for
            // each, which leaves the items' values unchanged at the start.
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.MONEY_ATTRIBUTE] = this.NewLevels(100, 125, 150, 200);
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE] = this.NewLevels(100, 120, 140, 170);
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE] = this.NewLevels(100, 120, 150, 180);
            // At level 3, a raw weight of 17 becomes 17 * 70 / 100 = 11.9 in GameModel.
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE] = this.NewLevels(100, 90, 80, 70);
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE] = this.NewLevels(100, 90, 80, 70);
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE] = this.NewLevels(100, 125, 150, 200);
            this.g_PlayerAttributesMap[PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE] = this.NewLevels(100, 120, 140, 160);
        }

        public void InitializeUpgrades() {
            this.g_PlayerUpgradesMap = new Dictionary<PLAYER_ITEMS, Upgrade[]>();
            // Array order is the index the items model stores. Slot 0 of every item costs 0 and is
            // owned at the start, and ENGINE_ROCKET is the only unavailable model.
            this.g_PlayerUpgradesMap[PLAYER_ITEMS.ENGINE] = new Upgrade[] {
                this.NewUpgrade(UPGRADE_MODELS.ENGINE_BASIC, 0, true, "A plain engine to leave the ground.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, 10), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 5)),
                this.NewUpgrade(UPGRADE_MODELS.ENGINE_TURBO, 800, true, "A turbo engine: more thrust for a little more weight.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, 15), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 6)),
                this.NewUpgrade(UPGRADE_MODELS.ENGINE_ROCKET, 2000, false, "A real rocket engine.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, 22), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 8))
            };
            this.g_PlayerUpgradesMap[PLAYER_ITEMS.BOOSTERS] = new Upgrade[] {
                this.NewUpgrade(UPGRADE_MODELS.BOOSTERS_BASIC, 0, true, "Small boosters for a short kick.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, 5), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 2)),
                this.NewUpgrade(UPGRADE_MODELS.BOOSTERS_NITRO, 1200, true, "Nitro boosters.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, 9), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 3))
            };
            this.g_PlayerUpgradesMap[PLAYER_ITEMS.FUEL_TANK] = new Upgrade[] {
                this.NewUpgrade(UPGRADE_MODELS.FUEL_TANK_BASIC, 0, true, "A small fuel tank.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE, 100), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 4)),
                this.NewUpgrade(UPGRADE_MODELS.FUEL_TANK_LARGE, 900, true, "A large fuel tank.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE, 160), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 6))
            };
            this.g_PlayerUpgradesMap[PLAYER_ITEMS.HULL] = new Upgrade[] {
                this.NewUpgrade(UPGRADE_MODELS.HULL_BASIC, 0, true, "A thin hull.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE, 50), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 6), new UpgradeProperty(PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE, 0.5f)),
                this.NewUpgrade(UPGRADE_MODELS.HULL_STEEL, 1000, true, "A steel hull.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE, 90), new UpgradeProperty(PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE, 9), new UpgradeProperty(PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE, 0.6f))
            };
            this.g_PlayerUpgradesMap[PLAYER_ITEMS.WINGS] = new Upgrade[] {
                this.NewUpgrade(UPGRADE_MODELS.WINGS_BASIC, 0, true, "Plain wings.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE, 3), new UpgradeProperty(PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE, 0.4f)),
                this.NewUpgrade(UPGRADE_MODELS.WINGS_DELTA, 1100, true, "Delta wings that turn faster.",
                    new UpgradeProperty(PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE, 5), new UpgradeProperty(PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE, 0.3f))
            };
        }

        public void InitializeAvailability() {
            // Each model appears in exactly one item's array, so every UPGRADE_MODELS member gets
            // one entry: 1 for the ten available models and 0 for ENGINE_ROCKET. A model listed
            // twice would keep its last value.
            this.g_InitialModelsAvailability = new Dictionary<UPGRADE_MODELS, int>();
            foreach (Upgrade[] upgrades in this.g_PlayerUpgradesMap.Values) {
                foreach (Upgrade upgrade in upgrades) {
                    this.g_InitialModelsAvailability[upgrade.UpgradeType] = upgrade.IsAvailable ? 1 : 0;
                }
            }
        }

        public void InitializeModelBought() {
            // Only the first model of each item is owned at the start.
            this.g_InitialModelsBought = new Dictionary<UPGRADE_MODELS, int>();
            foreach (Upgrade[] upgrades in this.g_PlayerUpgradesMap.Values) {
                for (int i = 0; i < upgrades.Length; i++) {
                    this.g_InitialModelsBought[upgrades[i].UpgradeType] = i == 0 ? 1 : 0;
                }
            }
        }

        public void InitializeCheckPoints() {
            // Percentages of the flight's total distance.
            this.CheckPointsPercetages = new int[] { 0, 25, 50, 75 };
        }
        #endregion

        #region privates
        private Attribute[] NewLevels(params float[] values) {
            // Level 0 is free; each further level costs more.
            Attribute[] levels = new Attribute[values.Length];
            for (int i = 0; i < values.Length; i++) {
                // For four values the first argument runs 0, 250, 500, 750; the second is always
                // true, and the third is the level's value.
                levels[i] = new Attribute(250 * i, true, values[i]);
            }
            return levels;
        }

        private Upgrade NewUpgrade(UPGRADE_MODELS model, int price, bool isAvailable, string description, params UpgradeProperty[] properties) {
            Upgrade upgrade = new Upgrade(price, isAvailable, model);
            // Properties keeps the given order, which GetPropertiesText follows line by line.
            upgrade.Properties.AddRange(properties);
            // Paths are built from the model's enum name; for example, ENGINE_TURBO gives
            // Sprites/HighRes/ENGINE_TURBO and Prefabs/LowRes/ENGINE_TURBO.
            upgrade.SpritePath_HighRes = "Sprites/HighRes/" + model;
            upgrade.SpritePath_LowRes = "Sprites/LowRes/" + model;
            upgrade.PrefabPath_HighRes = "Prefabs/HighRes/" + model;
            upgrade.PrefabPath_LowRes = "Prefabs/LowRes/" + model;
            upgrade.Description = description;
            return upgrade;
        }
        #endregion
    }
}
