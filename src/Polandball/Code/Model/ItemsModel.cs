/*
 * Keeps the index of each item's equipped model in the seeds' upgrade arrays, stored through an
 * items component backed by XMLComponent<PLAYER_ITEMS>. The component starts with every index at 0
 * and is given the seeds' upgrade map, and AddItem and RemoveItem write indices through it. Each
 * change event it raises runs ChangeItem, which recomputes all item values from every item's
 * current upgrade. The remaining methods look up upgrades, by item and index or by item and model,
 * for prices, texts and asset paths.
 */
using Polandball.Code.Model.Components;
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Code.Model.XML;
using System;
using System.Collections.Generic;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model {
    /// <summary>
    /// Tracks the model equipped on each item as an index into the seed upgrades, persisted in XML.
    /// Item values are the sums of the equipped models' properties.
    /// </summary>
    public class ItemsModel : IItemsModel {
        #region Components
        private IComponent<PLAYER_ITEMS, Upgrade> m_ItemsComponent = null;
        #endregion

        private ISeedsModel m_seeds = null;

        public ItemsModel(ISeedsModel seeds) {
            // Every item starts on its first model.
            Dictionary<PLAYER_ITEMS, int> indices = new Dictionary<PLAYER_ITEMS, int>();
            foreach (PLAYER_ITEMS item in Enum.GetValues(typeof(PLAYER_ITEMS))) {
                indices[item] = 0;
            }

            this.m_ItemsComponent = new ItemsComponent(new XMLComponent<PLAYER_ITEMS>());
            this.m_seeds = seeds;

            this.m_ItemsComponent.SetIndexDictionary(indices);
            // The component gets the same upgrade map that GetCurrentItem indexes.
            this.m_ItemsComponent.SetMapDictionary(m_seeds.g_PlayerUpgradesMap);

            //Set listener
            this.m_ItemsComponent.OnChangeEvent += ChangeItem;
        }

        /// <summary>
        /// Recomputed on every item change. The two setters hold until the next change.
        /// </summary>
        public float ItemArmor { get; private set; }
        /// <summary>
        /// All these values stay 0 until the component raises its first change event, because the
        /// constructor computes none of them.
        /// </summary>
        public float ItemEngineThrust { get; set; }
        public float ItemFuel { get; set; }
        public float ItemWeight { get; private set; }
        public float EngineWeight { get; private set; }
        public float BoostersThrust { get; private set; }
        public float ItemAerodinamicityDrag { get; private set; }
        public float ItemHandling { get; private set; }

        /// <summary>
        /// Ignores its arguments and re-sums every item from scratch, so the result does not depend
        /// on which item changed. With every item on model 0 of the seeds, this gives thrust 10,
        /// boosters 5, fuel 100, armor 50, weight 5 + 2 + 4 + 6 = 17 (engine weight 5), drag 0.5 +
        /// 0.4 = 0.9 and handling 3.
        /// </summary>
        private void ChangeItem(PLAYER_ITEMS changedItem, int index) {
            this.ResetItemValues();

            foreach (PLAYER_ITEMS item in Enum.GetValues(typeof(PLAYER_ITEMS))) {
                foreach (UpgradeProperty property in this.GetCurrentItem(item).Properties) {
                    // Properties of any other attribute type, such as MONEY_ATTRIBUTE or NONE,
                    // match no case and are skipped.
                    switch (property.AttributeType) {
                        case PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE:
                            this.ItemArmor += property.Value;
                            break;
                        case PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE:
                            this.ItemFuel += property.Value;
                            break;
                        case PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE:
                            this.ItemWeight += property.Value;
                            // EngineWeight counts the engine's share separately, while ItemWeight
                            // still includes it.
                            if (item == PLAYER_ITEMS.ENGINE) {
                                this.EngineWeight += property.Value;
                            }
                            break;
                        case PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE:
                            // Only the engine's thrust drives the rocket; the boosters' is kept apart.
                            if (item == PLAYER_ITEMS.ENGINE) {
                                this.ItemEngineThrust += property.Value;
                            }
                            else if (item == PLAYER_ITEMS.BOOSTERS) {
                                this.BoostersThrust += property.Value;
                            }
                            break;
                        case PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE:
                            this.ItemAerodinamicityDrag += property.Value;
                            break;
                        case PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE:
                            this.ItemHandling += property.Value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes every value before ChangeItem re-sums, which also discards anything written
        /// through the public setters.
        /// </summary>
        public void ResetItemValues() {
            this.ItemArmor = 0;
            this.ItemEngineThrust = 0;
            this.ItemFuel = 0;
            this.ItemWeight = 0;
            this.EngineWeight = 0;
            this.BoostersThrust = 0;
            this.ItemAerodinamicityDrag = 0;
            this.ItemHandling = 0;
        }

        public void AddItem(PLAYER_ITEMS item, int item_index) {
            this.m_ItemsComponent.Update(item, item_index);
        }

        public void RemoveItem(PLAYER_ITEMS item, int item_index) {
            // Only an item that holds this model goes back to its first model.
            if (this.m_ItemsComponent.GetIndexDictionary()[item] == item_index) {
                this.m_ItemsComponent.Update(item, 0);
            }
        }

        public void UpdateModelOnStart() {
            this.m_ItemsComponent.UpdateOnStart();
        }

        public bool Reset() {
            return this.m_ItemsComponent.Reset();
        }

        #region GettersSetters
        public IComponent<PLAYER_ITEMS, Upgrade> ItemsComponent {
            get {
                return this.m_ItemsComponent;
            }
        }

        public Upgrade GetCurrentItem(PLAYER_ITEMS item) {
            // Two lookups: the item's stored index, then that slot of the item's upgrade array. An
            // index past the array's end throws.
            return this.m_seeds.g_PlayerUpgradesMap[item][this.m_ItemsComponent.GetIndexDictionary()[item]];
        }

        /// <summary>
        /// Always the high-res prefab path; PrefabPath_LowRes is not read here.
        /// </summary>
        public string GetPrefabPath(PLAYER_ITEMS item) {
            return this.GetCurrentItem(item).PrefabPath_HighRes;
        }

        public string GetImagePath(PLAYER_ITEMS item, bool highres) {
            // Resolves the current upgrade to its model, then looks it up again by model, which
            // gives the same upgrade.
            return this.GetImagePath(item, this.GetCurrentItem(item).UpgradeType, highres);
        }

        public string GetImagePath(PLAYER_ITEMS item, UPGRADE_MODELS model, bool highres) {
            Upgrade upgrade = this.GetUpgrade(item, model);
            return highres ? upgrade.SpritePath_HighRes : upgrade.SpritePath_LowRes;
        }

        public int GetIndexFromModel(PLAYER_ITEMS item, UPGRADE_MODELS model) {
            // -1 when the item has no such model.
            return Array.FindIndex(this.m_seeds.g_PlayerUpgradesMap[item], upgrade => upgrade.UpgradeType == model);
        }

        public UPGRADE_MODELS GetModelType(PLAYER_ITEMS item, int index) {
            return this.m_seeds.g_PlayerUpgradesMap[item][index].UpgradeType;
        }

        public string GetPropertiesText(PLAYER_ITEMS item, UPGRADE_MODELS model) {
            // One line per property.
            List<string> lines = new List<string>();
            // e.g. HULL_BASIC gives three lines, for armor 50, weight 6 and drag 0.5, each as the
            // attribute's enum name, a colon and the value.
            foreach (UpgradeProperty property in this.GetUpgrade(item, model).Properties) {
                lines.Add(property.AttributeType + ": " + property.Value);
            }
            return string.Join("\n", lines);
        }

        public int GetItemPrice(PLAYER_ITEMS item, UPGRADE_MODELS model) {
            return this.GetUpgrade(item, model).Price;
        }

        public string GetDescriptionText(PLAYER_ITEMS item) {
            return this.GetCurrentItem(item).Description;
        }

        public string GetDescriptionText(PLAYER_ITEMS item, UPGRADE_MODELS model) {
            return this.GetUpgrade(item, model).Description;
        }

        private Upgrade GetUpgrade(PLAYER_ITEMS item, UPGRADE_MODELS model) {
            // The model must belong to the item; otherwise GetIndexFromModel returns -1 and the
            // array access throws IndexOutOfRangeException. GetItemPrice, the text getters and
            // GetImagePath all go through here.
            return this.m_seeds.g_PlayerUpgradesMap[item][this.GetIndexFromModel(item, model)];
        }
        #endregion
    }
}
