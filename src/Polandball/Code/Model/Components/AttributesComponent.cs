/*
 * Applies and persists an attribute level. Update first runs UpdateModel, which checks the index
 * against the attribute's array in the map dictionary, records it in the shared index dictionary
 * and raises two events. Only a level that passed the check is then saved through the storage
 * object.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Model.XML;
using UnityEngine;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model.Components {
    public sealed class AttributesComponent : Component<PLAYER_ATTRIBUTES, Taxonomy.Attribute> {

        private ChangeDelegate<PLAYER_ATTRIBUTES> m_change;

        public AttributesComponent(ISaveActions<PLAYER_ATTRIBUTES, XMLPrimitive[]> xml) : base(xml) {
        }

        public delegate void ChangePlayerAttributeDelegate(PLAYER_ATTRIBUTES attribute, float value);

        public event ChangePlayerAttributeDelegate OnChangePlayerAttributeEvent;

        public override bool Update(PLAYER_ATTRIBUTES attribute, int index) {

            // The in-memory model and events are updated first, then a valid index is persisted.
            if (!this.UpdateModel(attribute, index)) {
                return false;
            }

            this.SaveXML(attribute, index);

            return true;
        }

        /// <summary>
        /// The range check covers only the upper bound: with four levels, index 4 logs and returns
        /// false, while a negative index passes the check and fails at the array access.
        /// </summary>
        public override bool UpdateModel(PLAYER_ATTRIBUTES attribute, int index) {

            if (index < this.GetMapDictionary()[attribute].Length) {

                this.GetIndexDictionary()[attribute] = index;

                Taxonomy.Attribute value = this.GetMapDictionary()[attribute][index];

                // The attribute event carries the level's Value for AttributesModel; the generic
                // change event that follows carries only the index.
                if (this.OnChangePlayerAttributeEvent != null) {
                    this.OnChangePlayerAttributeEvent(attribute, value.Value);
                }

                this.OnEventChange(attribute, index);

                return true;
            }
            else {
                Debug.LogError("Returned False" + attribute + " " + index + " out of range");
                return false;
            }
        }
    }
}
