/*
 * Tracks the chosen model index for each item: Update saves it, then UpdateModel writes it into
 * the index dictionary set on the component and raises the change event.
 */
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Model.XML;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Code.Model.Components {
    public sealed class ItemsComponent : Component<PLAYER_ITEMS, Upgrade> {


        //Ctor
        public ItemsComponent(ISaveActions<PLAYER_ITEMS, XMLPrimitive[]> xml) : base(xml) {
            
        }

        public override bool Update(PLAYER_ITEMS item, int index) {
           
            this.SaveXML(item, index);

            return this.UpdateModel(item, index);
        }

        /// <summary>
        /// Needs SetIndexDictionary to have been called; an item missing from the dictionary is
        /// added, and no range check is made.
        /// </summary>
        public override bool UpdateModel(PLAYER_ITEMS item, int index) {

            this.GetIndexDictionary()[item] = index;

            this.OnEventChange(item, index);

            return true;
        }

        
    }
}
