/*
 * Keeps the player's current attribute values as readable properties and answers price and value
 * lookups for attribute levels. The constructor creates an AttributesComponent backed by
 * PlayerPrefs storage, hands it a shared index dictionary and the level map from the seeds model,
 * and subscribes to its attribute event. Each time the component applies a level,
 * ChangePlayerAttribute copies that level's Value into the matching property. Lookups read the
 * seeds map directly.
 */
using Polandball.Code.Model.Components;
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Code.Model.XML;
using System.Collections.Generic;
using UnityEngine;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model {
    public class AttributesModel : IAttributesModel {
        #region Components
        private IComponent<PLAYER_ATTRIBUTES, Attribute> m_AttributesComponent = null;
        #endregion

        private Dictionary<PLAYER_ATTRIBUTES, int> m_PlayerAttributesIndices = null;

        private ISeedsModel m_seeds = null;

        public AttributesModel(ISeedsModel seeds) {
            m_PlayerAttributesIndices = new Dictionary<PLAYER_ATTRIBUTES, int>();
            // Every attribute starts at level zero; the component writes chosen levels into this
            // same dictionary instance.
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.MONEY_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE] = 0;

            this.m_AttributesComponent = new AttributesComponent(new PlayerPrefsAttributes());
            this.m_seeds = seeds;

            // Both dictionaries must be in place before the component loads or resets, because its
            // UpdateModel indexes into them.
            this.m_AttributesComponent.SetIndexDictionary(m_PlayerAttributesIndices);

            this.m_AttributesComponent.SetMapDictionary(m_seeds.g_PlayerAttributesMap);

            //Set default management purposes
            this.MoneyAttributesPercentage = 100;
            // These 100 defaults hold only until the component applies a level, at which point
            // that level's Value replaces them.
            this.FuelAttributesPercentage = 100;
            this.ArmorAttributesPercentage = 100;
            this.ThrustAttributesPercetage = 100;
            this.WeightAttributesPercetage = 100;
            this.DragAttributesPercentage = 100;
            this.HandlingAttributesPercentage = 100;

            //Set listener
            if (this.m_AttributesComponent.GetType() == typeof(AttributesComponent)) {
                ((AttributesComponent)this.m_AttributesComponent).OnChangePlayerAttributeEvent += ChangePlayerAttribute;
            }
        }

        public float MoneyAttributesPercentage { get; private set; }
        public float FuelAttributesPercentage { get; private set; }
        public float ArmorAttributesPercentage { get; private set; }
        public float ThrustAttributesPercetage { get; private set; }
        public float WeightAttributesPercetage { get; private set; }
        public float DragAttributesPercentage { get; private set; }
        public float HandlingAttributesPercentage { get; private set; }

        /// <summary>
        /// Receives the Value of the applied level; NONE or any other key not listed falls to the
        /// default branch and is only logged.
        /// </summary>
        private void ChangePlayerAttribute(PLAYER_ATTRIBUTES attribute, float value) {
            switch (attribute) {
                case PLAYER_ATTRIBUTES.MONEY_ATTRIBUTE:
                    this.MoneyAttributesPercentage = value;
                    break;
                case PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE:
                    this.FuelAttributesPercentage = value;
                    break;
                case PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE:
                    this.ArmorAttributesPercentage = value;
                    break;
                case PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE:
                    this.WeightAttributesPercetage = value;
                    break;
                case PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE:
                    this.ThrustAttributesPercetage = value;
                    break;
                case PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE:
                    this.DragAttributesPercentage = value;
                    break;
                case PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE:
                    this.HandlingAttributesPercentage = value;
                    break;
                default:
                    Debug.LogError("Attribute does not exist");
                    break;
            }
        }

        public int GetMaxNumberForAttribute(PLAYER_ATTRIBUTES attribute) {
            // Returns the number of levels defined; a key missing from the seeds map makes the
            // dictionary indexer throw.
            return this.m_seeds.g_PlayerAttributesMap[attribute].Length;
        }

        #region GettersSetters
        public IComponent<PLAYER_ATTRIBUTES, Attribute> AttributesComponent {
            get {
                return this.m_AttributesComponent;
            }

            private set {
            }
        }

        public int GetAttributePrice(PLAYER_ATTRIBUTES attribute, int index) {
            // An index past the last level yields -1; a negative index is not checked here and
            // makes the array access throw.
            if (index < m_seeds.g_PlayerAttributesMap[attribute].Length) {
                return m_seeds.g_PlayerAttributesMap[attribute][index].Price;
            }
            return -1;
        }

        public float GetAttributeValue(PLAYER_ATTRIBUTES attribute, int index) {
            // Two sentinels: with five levels, index 4 returns the last Value, index 5 (one past
            // the end) returns -2, and index 6 or more returns -1.
            if (index < m_seeds.g_PlayerAttributesMap[attribute].Length) {
                return m_seeds.g_PlayerAttributesMap[attribute][index].Value;
            }
            else if (index == this.m_seeds.g_PlayerAttributesMap[attribute].Length) {
                return -2;
            }

            return -1;
        }
        #endregion

        public bool Reset() {
            this.MoneyAttributesPercentage = 100;
            this.FuelAttributesPercentage = 100;
            this.ArmorAttributesPercentage = 100;
            this.ThrustAttributesPercetage = 100;
            this.WeightAttributesPercetage = 100;
            this.DragAttributesPercentage = 100;
            this.HandlingAttributesPercentage = 100;

            // A new dictionary replaces the old one in the component, so the previous instance no
            // longer receives updates.
            this.m_PlayerAttributesIndices = new Dictionary<PLAYER_ATTRIBUTES, int>();
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.MONEY_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.ARMOR_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.DRAG_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.WEIGHT_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE] = 0;
            m_PlayerAttributesIndices[PLAYER_ATTRIBUTES.HANDLING_ATTRIBUTE] = 0;

            this.m_AttributesComponent.SetIndexDictionary(this.m_PlayerAttributesIndices);

            // The component's Reset has storage write zero for every attribute and replays those
            // entries. When the seeds map has levels, the event then overwrites the 100 defaults
            // above with each attribute's level-zero Value. The component's result is returned.
            return this.m_AttributesComponent.Reset();
        }
    }
}
