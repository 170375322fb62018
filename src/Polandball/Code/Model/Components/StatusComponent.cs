/*
 * Saves a player status value through the injected storage and then raises the change event with
 * it; UpdateModel touches no dictionary.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Model.XML;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model.Components {
    public sealed class StatusComponent : Component<PLAYER_STATUS, BasicAsset> {
        public StatusComponent(ISaveActions<PLAYER_STATUS, XMLPrimitive[]> xml) : base(xml) {
        }

        /// <summary>
        /// The save happens before notification, so listeners see a value already written; a failed
        /// save is only logged.
        /// </summary>
        public override bool Update(PLAYER_STATUS status, int value) {

            this.SaveXML(status, value);

            return this.UpdateModel(status, value);
        }

        public override bool UpdateModel(PLAYER_STATUS component, int index) {

            this.OnEventChange(component, index);

            return true;
        }
    }
}
