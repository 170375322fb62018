/*
 * Base for model components keyed by an enum T. Each holds a storage object for persistence, a
 * dictionary of current indices and a map from each key to its array of level data U. Subclasses
 * decide in Update whether to save or apply first, and UpdateModel applies a value and raises
 * OnChangeEvent. UpdateOnStart replays stored entries into UpdateModel, and Reset wipes storage
 * before replaying, so subclasses whose UpdateModel reads the dictionaries need them set before
 * either runs.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Model.XML;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Polandball.Code.Model.Components {
    public abstract class Component<T, U> : IComponent<T, U>  where T : IComparable {
        //////////////////
        //   METHODS    //
        //////////////////
        #region methods
        //Method Update returns true if the component's value is updated and persisted
        public abstract bool Update(T upgrade, int index);

        //Method to Update an Item
        public abstract bool UpdateModel(T component, int index);

        public event ChangeDelegate<T> OnChangeEvent;
        public event ChangeDelegate<T> OnSaveEvent;

        
        //Save the node
        public void SaveXML(T node, int value) {
            
            // A false result from storage is logged but not passed on to the caller.
            if (!this.GetXMLObject().Save(node, value)) {
                Debug.LogError("Can't save component " + node + " at " + value);
            }

        }

        //Load the node
        public int LoadNodeXML(T node) {
            return this.GetXMLObject().Load(node);
        }
        #endregion

        //////////////////
        //    PUBLICS   //
        //////////////////  
        #region publics
        //Update node on start
        public virtual bool UpdateOnStart() {
            // A null result from the storage object ends start-up with false and nothing applied.
            XMLPrimitive[] nodes = this.GetXMLObject().LoadAll();
            if (nodes != null) {
                foreach (XMLPrimitive node in nodes) {
                    // Enum.Parse throws for a name that is not a member of T, so the else branch
                    // is reached only by members whose numeric value is below -1.
                    T item = (T)Enum.Parse(typeof(T), node.Name);
                    if (Convert.ToInt32(item).CompareTo(-1) >= 0) {
                        // The result of UpdateModel is ignored, so one rejected entry does not
                        // stop the rest; a failing name check does stop the loop, leaving earlier
                        // entries applied.
                        this.UpdateModel(item, node.Index);
                    }
                    else {
                        Debug.LogError(node.Name +  " does not exist; Check UpdateAttributesOnStart() method from XMLModel.cs");
                        return false;
                    }
                }
            }
            else {
                Debug.LogError("Attributes null on start; Check UpdateAttributesOnStart() method from XMLModel.cs");
                return false;
            }

            return true;
        }
        #endregion

        //////////////////
        //    PRIVATES  //
        //////////////////
        #region privates
        //XML INTERFACE 
        private ISaveActions<T, XMLPrimitive[]> m_XMLComponent = null;
        //Dictionary of indices
        private Dictionary<T, int> m_indexDictionary = null;
        /// <summary>
        /// For each key, the ordered array of levels; an index counts into this array.
        /// </summary>
        private Dictionary<T, U[]> m_mapDictionary = null;
        #endregion

        ////////////////
        //    CTOR    //
        ////////////////
        #region Ctor
        public Component(ISaveActions<T, XMLPrimitive[]> xml) {
            this.SetXMLObject(xml);
        }
        #endregion

        //////////////////////
        //    GETTERS/SETTERS
        //////////////////////
        #region Setters
        public void SetXMLObject(ISaveActions<T, XMLPrimitive[]> xmlObject) {
            this.m_XMLComponent = xmlObject;
        }

        public ISaveActions<T, XMLPrimitive[]> GetXMLObject() {
            return this.m_XMLComponent;
        }

        public void SetIndexDictionary(Dictionary<T, int> index) {
            this.m_indexDictionary = index;
        }

        public void SetMapDictionary(Dictionary<T, U[]> map) {
            this.m_mapDictionary = map;
        }

        public Dictionary<T, int> GetIndexDictionary() {
            return this.m_indexDictionary;
        }

        public Dictionary<T, U[]> GetMapDictionary() {
            return this.m_mapDictionary;
        }
        #endregion
        #region methods
        protected void OnEventChange(T component, int index) {
            if(this.OnChangeEvent != null) {
                this.OnChangeEvent(component, index);
            }
        }

        public bool Reset() {
            // Clearing first means UpdateOnStart replays whatever defaults the storage writes on
            // deletion.
            m_XMLComponent.DeleteAll();

            return this.UpdateOnStart();
        }
        #endregion
    }
}
