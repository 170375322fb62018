/*
 * Declares the keys shared by the model, the seeds and the stores: attributes, items, upgrade
 * models, status and settings fields and money events, plus TUTORIALS and UP_TYPE.
 */
namespace Polandball.Code.Model.Taxonomy {
    /// <summary>
    /// The game's keys. Components store every member of an enum by name, so only
    /// PLAYER_ATTRIBUTES has a NONE, which its code skips.
    /// </summary>
    public static class GameTaxonomy {
        /// <summary>
        /// NONE is value 0, so a default PLAYER_ATTRIBUTES is NONE. SeedsModel gives it no levels.
        /// </summary>
        public enum PLAYER_ATTRIBUTES {
            NONE,
            MONEY_ATTRIBUTE,
            FUEL_ATTRIBUTE,
            ARMOR_ATTRIBUTE,
            DRAG_ATTRIBUTE,
            WEIGHT_ATTRIBUTE,
            THRUST_ATTRIBUTE,
            HANDLING_ATTRIBUTE
        }

        public enum PLAYER_ITEMS {
            ENGINE,
            BOOSTERS,
            FUEL_TANK,
            HULL,
            WINGS
        }

        /// <summary>
        /// Each member belongs to exactly one item's upgrade array in SeedsModel. Renaming a member
        /// breaks parsing of names already saved.
        /// </summary>
        public enum UPGRADE_MODELS {
            ENGINE_BASIC,
            ENGINE_TURBO,
            ENGINE_ROCKET,
            BOOSTERS_BASIC,
            BOOSTERS_NITRO,
            FUEL_TANK_BASIC,
            FUEL_TANK_LARGE,
            HULL_BASIC,
            HULL_STEEL,
            WINGS_BASIC,
            WINGS_DELTA
        }

        public enum PLAYER_STATUS {
            TOTAL_MONEY,
            BEST_DISTANCE,
            CHECK_POINT
        }

        public enum PLAYER_SETTINGS {
            SOUND,
            MUSIC
        }

        public enum TUTORIALS {
            FLIGHT_TUTORIAL,
            SHOP_TUTORIAL
        }

        public enum UP_TYPE {
            ACCELEROMETER,
            TOUCH
        }

        public enum PLAYER_MONEY_EVENT {
            EARN,
            SPEND
        }
    }
}
