/*
 * Persists player attribute indices in Unity PlayerPrefs, one integer per attribute under the enum
 * member's name, and mirrors them in a dictionary. LoadAll fills the mirror from PlayerPrefs,
 * using zero for missing keys. Get turns the mirror into name and index primitives for
 * Component.UpdateOnStart. DeleteAll does not remove keys but writes zero for every attribute.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Model.XML;
using System;
using System.Collections.Generic;
using UnityEngine;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model.XML {
    public class PlayerPrefsAttributes : ISaveActions<PLAYER_ATTRIBUTES, XMLPrimitive[]> {
        private Dictionary<PLAYER_ATTRIBUTES, int> m_attribModel = null;

        private XMLPrimitive[] primitives = null;

        //Constructor
        public PlayerPrefsAttributes() {
            this.m_attribModel = new Dictionary<PLAYER_ATTRIBUTES, int>();
        }

        public bool Save(PLAYER_ATTRIBUTES attribute, int value) {

            // Writes and flushes to disk on every call, and always reports success.
            PlayerPrefs.SetInt(attribute.ToString(), value);

            this.m_attribModel[attribute] = value;

            PlayerPrefs.Save();

            return true;
        }

        public int Load(PLAYER_ATTRIBUTES node) {
            // Reads only the in-memory mirror, so an attribute that has not yet been loaded or
            // saved makes the dictionary indexer throw.
            return this.m_attribModel[node];
        }

        public XMLPrimitive[] LoadAll() {

            foreach (PLAYER_ATTRIBUTES attribute in Enum.GetValues(typeof(PLAYER_ATTRIBUTES))) {
                // NONE is skipped, so it never gets a key or an entry.
                if (attribute == PLAYER_ATTRIBUTES.NONE) {
                    continue;
                }

                if (PlayerPrefs.HasKey(attribute.ToString())) {
                    this.m_attribModel[attribute] = PlayerPrefs.GetInt(attribute.ToString());
                }
                else {
                    this.m_attribModel[attribute] = 0;
                }
            }

            return this.Get();
        }

        public XMLPrimitive[] Get() {
            // Returns null while the mirror is empty, for instance before any LoadAll or Save;
            // each call builds a fresh array.
            if (this.m_attribModel != null && this.m_attribModel.Count > 0) {
                primitives = new XMLPrimitive[this.m_attribModel.Count];

                int i = 0;

                foreach (KeyValuePair<PLAYER_ATTRIBUTES, int> attribute in m_attribModel) {
                    primitives[i] = new XMLPrimitive() {
                        Index = attribute.Value,
                        Name = attribute.Key.ToString()
                    };
                    i++;
                }

                return primitives;
            }


            return null;
        }

        public void DeleteAll() {
            this.m_attribModel.Clear();
            this.m_attribModel = new Dictionary<PLAYER_ATTRIBUTES, int>();

            MandatoryFileCheck();

        }

        public void MandatoryFileCheck() {
            foreach (PLAYER_ATTRIBUTES attribute in Enum.GetValues(typeof(PLAYER_ATTRIBUTES))) {
                if (attribute == PLAYER_ATTRIBUTES.NONE) {
                    continue;
                }

                // Zero is written instead of deleting the key, so later loads find a key holding
                // level zero.
                PlayerPrefs.SetInt(attribute.ToString(), 0);

                this.m_attribModel[attribute] = 0;

            }

            PlayerPrefs.Save();
        }
    }
}
