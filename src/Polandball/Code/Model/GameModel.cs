/*
 * Holds the player's model and routes each stored change through a persistence component. The
 * constructor builds the items, attributes, status, settings and two upgrade stores, subscribes
 * ChangeStatus to the status component, then loads everything saved. Status setters write through
 * the status component, while the getters read fields that only ChangeStatus fills. Totals scale
 * the items model's raw values by the attributes model's percentages. Forces, health and fuel are
 * plain in-memory properties.
 */
using Assets.Code.Model.Components;
using Polandball.Code.Model.Components;
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Code.Model.XML;
using System.Collections.Generic;
using UnityEngine;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model {
    /// <summary>
    /// The player's whole model: items and attributes combined into totals, status (money, best
    /// distance, checkpoint), settings, and the item availability and bought stores. Everything
    /// saved is loaded on construction.
    /// </summary>
    public class GameModel : IModel {
        //Length of a flight; checkpoints are percentages of it
        const float TOTAL_DISTANCE = 10000f;

        #region Models
        private ISeedsModel m_seeds = null;
        private IItemsModel m_ItemsModel = null;
        private IAttributesModel m_AttributesModel = null;
        private IComponent<PLAYER_STATUS, BasicAsset> m_StatusComponent = null;
        private IComponent<PLAYER_SETTINGS, BasicAsset> m_SettingsComponent = null;
        /// <summary>
        /// Two stores of the same type, one file each, seeded from the seeds model's initial
        /// availability and bought dictionaries.
        /// </summary>
        private ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> m_ItemsAvailabilityModel = null;
        private ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> m_ItemsBoughtModel = null;
        #endregion

        //Status, kept from the status component's change events
        private int m_totalMoney;
        /// <summary>
        /// Like m_totalMoney above, these are written only by ChangeStatus and stay 0 until the
        /// status component raises a change for them.
        /// </summary>
        private float m_bestDistance;
        private int m_checkPoint;

        //Ctor
        public GameModel(ISeedsModel seeds) {
            this.m_seeds = seeds;
            this.m_ItemsModel = new ItemsModel(seeds);
            this.m_AttributesModel = new AttributesModel(seeds);
            this.m_StatusComponent = new StatusComponent(new XMLComponent<PLAYER_STATUS>());
            this.m_SettingsComponent = new SettingsComponent(new XMLComponent<PLAYER_SETTINGS>());
            this.m_ItemsAvailabilityModel = new XMLUpgradeModels("ItemsAvailability.xml", seeds.g_InitialModelsAvailability);
            this.m_ItemsBoughtModel = new XMLUpgradeModels("ItemsBought.xml", seeds.g_InitialModelsBought);

            //Set listener
            this.m_StatusComponent.OnChangeEvent += ChangeStatus;

            //Load what is saved
            this.m_ItemsModel.UpdateModelOnStart();
            this.m_AttributesModel.AttributesComponent.UpdateOnStart();
            // ChangeStatus is already subscribed here, so any change events this load raises reach
            // the status fields; loading before subscribing would miss them.
            this.m_StatusComponent.UpdateOnStart();
            this.m_SettingsComponent.UpdateOnStart();
            // Each store reads its XML file, first creating the file from its initial dictionary
            // if it is missing.
            this.m_ItemsAvailabilityModel.LoadAll();
            this.m_ItemsBoughtModel.LoadAll();
        }

        /// <summary>
        /// Receives the status component's change events and caches each value by key;
        /// BEST_DISTANCE arrives as an int and is widened to float.
        /// </summary>
        private void ChangeStatus(PLAYER_STATUS status, int value) {
            switch (status) {
                case PLAYER_STATUS.TOTAL_MONEY:
                    this.m_totalMoney = value;
                    break;
                case PLAYER_STATUS.BEST_DISTANCE:
                    this.m_bestDistance = value;
                    break;
                case PLAYER_STATUS.CHECK_POINT:
                    this.m_checkPoint = value;
                    break;
            }
        }

        #region Status
        /// <summary>
        /// Reads the cached field. Setting goes through the status component, and the field changes
        /// only when that component's change event reaches ChangeStatus.
        /// </summary>
        public int TotalMoney {
            get {
                return this.m_totalMoney;
            }
            set {
                this.m_StatusComponent.Update(PLAYER_STATUS.TOTAL_MONEY, value);
            }
        }

        public float BestDistance {
            get {
                return this.m_bestDistance;
            }
            // Stored values are ints, so the distance is kept in whole units.
            set {
                // e.g. 1234.9 is stored as 1234, since the cast truncates toward zero.
                this.m_StatusComponent.Update(PLAYER_STATUS.BEST_DISTANCE, (int)value);
            }
        }

        public int CurrentHealth { get; set; }
        public float CurrentFuel { get; set; }

        public int UpdateTotalMoney(PLAYER_MONEY_EVENT moneyEvent, int amount) {
            switch (moneyEvent) {
                case PLAYER_MONEY_EVENT.EARN:
                    // Earnings grow with the money attribute.
                    this.TotalMoney += (int)(amount * this.m_AttributesModel.MoneyAttributesPercentage / 100);
                    break;
                case PLAYER_MONEY_EVENT.SPEND:
                    // A purchase the money doesn't cover changes nothing.
                    if (this.TotalMoney >= amount) {
                        this.TotalMoney -= amount;
                    }
                    break;
            }
            // Returns the cached total, i.e. whatever ChangeStatus last stored.
            return this.TotalMoney;
        }

        /// <summary>
        /// Sets the total outright, bypassing both the money attribute and the cover check.
        /// </summary>
        public void ResetMoney(int amount) {
            this.TotalMoney = amount;
        }
        #endregion

        #region CheckPoints
        public float TotalDistance {
            get {
                return TOTAL_DISTANCE;
            }
        }

        public int[] CheckPointsPercetages {
            get {
                return this.m_seeds.CheckPointsPercetages;
            }
        }

        public float CheckPointPercentage {
            get {
                // Indexes the seeds' array with the stored checkpoint: with { 0, 25, 50, 75 } and
                // checkpoint 2 this is 50. A stored index outside the array throws
                // IndexOutOfRangeException.
                return this.CheckPointsPercetages[this.m_checkPoint];
            }
        }

        public void IncreaseCheckPoint() {
            // Stops at the last checkpoint.
            if (this.m_checkPoint < this.CheckPointsPercetages.Length - 1) {
                // With four percentages the checkpoint climbs 0, 1, 2, 3, and further calls leave
                // it at 3. The bound check reads the cached m_checkPoint.
                this.m_StatusComponent.Update(PLAYER_STATUS.CHECK_POINT, this.m_checkPoint + 1);
            }
        }

        public void ResetCheckPoints() {
            this.m_StatusComponent.Update(PLAYER_STATUS.CHECK_POINT, 0);
        }
        #endregion

        #region Totals
        // Each total is the items' value scaled by its attribute's percentage.
        public float TotalArmor {
            get {
                // e.g. an item armor of 50 at a percentage of 120 gives 60; at 100 the raw value
                // passes through unchanged.
                return this.m_ItemsModel.ItemArmor * this.m_AttributesModel.ArmorAttributesPercentage / 100;
            }
        }

        public float TotalFuel {
            get {
                return this.m_ItemsModel.ItemFuel * this.m_AttributesModel.FuelAttributesPercentage / 100;
            }
        }

        public float TotalWeight {
            get {
                // Weight percentages fall with level in the seeds, so a raw 17 at 90 gives 15.3.
                return this.m_ItemsModel.ItemWeight * this.m_AttributesModel.WeightAttributesPercetage / 100;
            }
        }

        public float TotalBooster {
            get {
                // Unlike the other totals, booster thrust is not scaled by any attribute.
                return this.m_ItemsModel.BoostersThrust;
            }
        }

        public float TotalEngineThrustACCEL {
            get {
                return this.m_ItemsModel.ItemEngineThrust * this.m_AttributesModel.ThrustAttributesPercetage / 100;
            }
            // Writes the raw item thrust, which the getter then scales: setting 20 at a percentage
            // of 125 reads back 25. The next item change recomputes ItemEngineThrust and replaces
            // this value.
            set {
                this.m_ItemsModel.ItemEngineThrust = value;
            }
        }

        public float TotalAerodinamicityDrag {
            get {
                return this.m_ItemsModel.ItemAerodinamicityDrag * this.m_AttributesModel.DragAttributesPercentage / 100;
            }
        }

        public float TotalHandling {
            get {
                return this.m_ItemsModel.ItemHandling * this.m_AttributesModel.HandlingAttributesPercentage / 100;
            }
        }

        public void SetEngineThrustAccel_DEV(float value) {
            this.m_ItemsModel.ItemEngineThrust = value;
        }
        #endregion

        #region Forces
        /// <summary>
        /// Plain properties with no logic here; GetTotalRocketForce returns TotalRocketFORCE as
        /// last set.
        /// </summary>
        public Vector2 EngineThrustFORCE { get; set; }
        public Vector2 WeightFORCE { get; set; }
        public Vector2 WindFORCE { get; set; }
        public Vector2 TotalRocketFORCE { get; set; }

        public Vector2 GetTotalRocketForce() {
            return this.TotalRocketFORCE;
        }
        #endregion

        #region GettersSetters
        public IItemsModel ItemsModel() {
            return this.m_ItemsModel;
        }

        public IAttributesModel AttributesModel() {
            return this.m_AttributesModel;
        }

        public IComponent<PLAYER_STATUS, BasicAsset> StatusComponent {
            get {
                return this.m_StatusComponent;
            }
        }

        public IComponent<PLAYER_SETTINGS, BasicAsset> SettingsComponent {
            get {
                return this.m_SettingsComponent;
            }
        }

        public ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> ItemsAvailabilityModel {
            get {
                return this.m_ItemsAvailabilityModel;
            }
        }

        public ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> ItemsBoughtModel {
            get {
                return this.m_ItemsBoughtModel;
            }
        }

        public bool ResetItemsAvailability() {
            // DeleteAll removes the file and rewrites it from the initial dictionary, which also
            // resets the in-memory values. The result is always true.
            this.m_ItemsAvailabilityModel.DeleteAll();
            return true;
        }

        public bool ResetItemsBought() {
            this.m_ItemsBoughtModel.DeleteAll();
            return true;
        }
        #endregion
    }
}
