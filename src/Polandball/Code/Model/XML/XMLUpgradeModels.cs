using Polandball.Code.Model.Interfaces;
using System.Collections.Generic;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model.XML {
    /// <summary>
    /// An int per upgrade model (availability or bought) in its own XML file, starting from and
    /// reset to the given initial values.
    /// </summary>
    public class XMLUpgradeModels : XMLComponent<UPGRADE_MODELS>, ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> {
        //Constructor
        public XMLUpgradeModels(string fileName, Dictionary<UPGRADE_MODELS, int> initialModels) : base(fileName, initialModels) {
        }

        Dictionary<UPGRADE_MODELS, int> ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>>.LoadAll() {
            this.LoadAll();

            return this.m_model;
        }

        Dictionary<UPGRADE_MODELS, int> ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>>.Get() {
            return this.m_model.Count > 0 ? this.m_model : null;
        }
    }
}
