/*
 * Stores a player setting and broadcasts it: Update saves the value through the injected storage
 * object, then UpdateModel raises the change event with the same value.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Model.XML;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Assets.Code.Model.Components {
    public class SettingsComponent : Polandball.Code.Model.Components.Component<PLAYER_SETTINGS, BasicAsset> {
        public SettingsComponent(ISaveActions<PLAYER_SETTINGS, XMLPrimitive[]> xml) : base(xml) {
        }

        public override bool Update(PLAYER_SETTINGS status, int value) {

            this.SaveXML(status, value);

            // Returns true even when the save failed, since SaveXML only logs a failed save.
            return this.UpdateModel(status, value);
        }

        public override bool UpdateModel(PLAYER_SETTINGS component, int index) {

            this.OnEventChange(component, index);

            return true;
        }
    }
}
