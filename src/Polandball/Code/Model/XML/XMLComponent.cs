/*
 * Persists an int for each member of the enum T as an XMLPrimitive array in one file under
 * Application.persistentDataPath, mirrored in m_model. LoadAll creates the file from the initial
 * dictionary when it is missing, then replaces m_model with the file's contents. Save updates one
 * entry and rewrites the whole file from m_model. Load reads only m_model, so it needs an earlier
 * LoadAll or Save.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Model.XML;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Polandball.Code.Model.XML {
    /// <summary>
    /// Stores each member of the enum T with its int in one XML file of XMLPrimitive entries, named
    /// after T in the persistent data path, and keeps an in-memory copy.
    /// </summary>
    public class XMLComponent<T> : ISaveActions<T, XMLPrimitive[]> where T : struct, Enum {
        protected Dictionary<T, int> m_model = null;

        //Values written when the file is missing
        private Dictionary<T, int> m_initialModel = null;

        private string m_path = null;

        //Constructor
        public XMLComponent() : this(typeof(T).Name + ".xml", new Dictionary<T, int>()) {
            // e.g. T = PLAYER_STATUS gives PLAYER_STATUS.xml, starting with TOTAL_MONEY,
            // BEST_DISTANCE and CHECK_POINT all at 0.
            foreach (T node in Enum.GetValues(typeof(T))) {
                this.m_initialModel[node] = 0;
            }
        }

        protected XMLComponent(string fileName, Dictionary<T, int> initialModel) {
            this.m_model = new Dictionary<T, int>();
            this.m_initialModel = initialModel;
            this.m_path = Path.Combine(Application.persistentDataPath, fileName);
        }

        public bool Save(T node, int value) {
            // The file holds every node, so the stored ones are read before one is rewritten.
            if (this.m_model.Count == 0) {
                this.LoadAll();
            }

            this.m_model[node] = value;

            this.Write();

            return true;
        }

        public int Load(T node) {
            // Throws KeyNotFoundException for a node that has not been loaded yet.
            return this.m_model[node];
        }

        public XMLPrimitive[] LoadAll() {
            this.MandatoryFileCheck();

            XmlSerializer serializer = new XmlSerializer(typeof(XMLPrimitive[]));
            using (FileStream stream = File.OpenRead(this.m_path)) {
                this.m_model = new Dictionary<T, int>();
                foreach (XMLPrimitive node in (XMLPrimitive[])serializer.Deserialize(stream)) {
                    // A name not in T makes Enum.Parse throw ArgumentException; a name that
                    // appears twice keeps its last index.
                    this.m_model[(T)Enum.Parse(typeof(T), node.Name)] = node.Index;
                }
            }

            return this.Get();
        }

        public XMLPrimitive[] Get() {
            if (this.m_model.Count > 0) {
                XMLPrimitive[] primitives = new XMLPrimitive[this.m_model.Count];

                int i = 0;

                foreach (KeyValuePair<T, int> node in this.m_model) {
                    primitives[i] = new XMLPrimitive() {
                        Index = node.Value,
                        Name = node.Key.ToString()
                    };
                    i++;
                }

                return primitives;
            }

            // An empty model gives null rather than an empty array.
            return null;
        }

        public void DeleteAll() {
            // File.Delete does not throw on a missing file, and the check then recreates the file
            // from the initial values.
            File.Delete(this.m_path);

            MandatoryFileCheck();
        }

        public void MandatoryFileCheck() {
            if (!File.Exists(this.m_path)) {
                // Copies the initial dictionary so that later Save calls leave m_initialModel
                // untouched.
                this.m_model = new Dictionary<T, int>(this.m_initialModel);

                this.Write();
            }
        }

        private void Write() {
            XmlSerializer serializer = new XmlSerializer(typeof(XMLPrimitive[]));
            // File.Create truncates any existing file, so each write replaces the whole content.
            using (FileStream stream = File.Create(this.m_path)) {
                serializer.Serialize(stream, this.Get());
            }
        }
    }
}
