/*
 * Describes purchasable game data: a base type with price and availability, an attribute level
 * that adds a numeric value, and an upgrade model that adds a type, a list of attribute effects
 * and resource paths for high and low resolution. Every value except the upgrade type can be
 * changed after construction.
 */
using System.Collections.Generic;

namespace Polandball.Code.Model.Taxonomy {
    public abstract class BasicAsset {
        public BasicAsset(int price, bool isAvailable) {
            this.Price = price;
            this.IsAvailable = isAvailable;
        }

        public int Price { get; private set; }
        public bool IsAvailable { get; private set; }

        public void SetPrice(int price) {
            this.Price = price;
        }

        public void SetIsAvailable(bool isAvailable) {
            this.IsAvailable = isAvailable;
        }

    }

    /// <summary>
    /// One level of a player attribute; AttributesComponent sends its Value to listeners when the
    /// level is chosen.
    /// </summary>
    public class Attribute : BasicAsset {
        public Attribute(int price, bool isAvailable, float value) : base(price, isAvailable) {
            this.SetValue(value);
        }

        public float Value { get; private set; }

        public void SetValue(float value) {
            this.Value = value;
        }
    }

    public class Upgrade : BasicAsset {
        public Upgrade(int price, bool isAvailable, GameTaxonomy.UPGRADE_MODELS type) : base(price, isAvailable) {
            this.UpgradeType = type;
            // Starts with an empty effect list, so callers can add to it without a null check.
            this.Properties = new List<UpgradeProperty>();
        }

        public GameTaxonomy.UPGRADE_MODELS UpgradeType { get; private set; }
        public List<UpgradeProperty> Properties { get; set; }
        public string SpritePath_HighRes { get; set; }
        public string SpritePath_LowRes { get; set; }
        public string PrefabPath_HighRes { get; set; }
        public string PrefabPath_LowRes { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// One effect of an item model: which attribute it changes, and by how much.
    /// </summary>
    public class UpgradeProperty {
        public UpgradeProperty(GameTaxonomy.PLAYER_ATTRIBUTES attributeType, float value) {
            this.AttributeType = attributeType;
            this.Value = value;
        }

        public GameTaxonomy.PLAYER_ATTRIBUTES AttributeType { get; private set; }
        public float Value { get; private set; }
    }
}
