/*
 * Records tutorial progress: Update writes the value to the injected storage first, then
 * UpdateModel raises the change event with it.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Model.XML;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Assets.Code.Model.Components {
    class TutorialComponent : Polandball.Code.Model.Components.Component<TUTORIALS, BasicAsset> {
        public TutorialComponent(ISaveActions<TUTORIALS, XMLPrimitive[]> xml) : base(xml) {
        }

        public override bool Update(TUTORIALS status, int value) {

            this.SaveXML(status, value);

            return this.UpdateModel(status, value);
        }

        /// <summary>
        /// Keeps no index dictionary; listeners of the change event are the only consumers, and the
        /// result is always true.
        /// </summary>
        public override bool UpdateModel(TUTORIALS component, int index) {

            this.OnEventChange(component, index);

            return true;
        }
    }
}
