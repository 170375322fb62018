/*
 * Tests GameModel and its attribute, item and store models against saved state that outlives a
 * model object. A second GameModel built from a new SeedsModel in the same run reads back what the
 * first one saved, and the tests check persistence that way. NewGame resets the stores first, so
 * each test starts from the base figures seen after it (thrust 10, booster 5, weight 17), whatever
 * earlier tests or runs left behind.
 */
using Polandball.Code.Model;
using Polandball.Code.Model.Interfaces;
using Xunit;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

namespace Polandball.Tests {
    public class ModelTests {
        /// <summary>
        /// A model with everything saved by earlier tests or runs reset.
        /// </summary>
        internal static GameModel NewGame() {
            GameModel model = new GameModel(new SeedsModel());
            // A new model loads what earlier tests saved. Each reset here clears one store, and
            // the base figures the tests expect depend on all five.
            model.AttributesModel().Reset();
            model.ItemsModel().Reset();
            model.StatusComponent.Reset();
            model.ResetItemsAvailability();
            model.ResetItemsBought();
            return model;
        }

        [Fact]
        public void AttributeUpgradeChangesItsTotalPersistsAndResets() {
            GameModel model = NewGame();
            IAttributesModel attributes = model.AttributesModel();
            // The maximum count is used as the first level that must be refused.
            int levels = attributes.GetMaxNumberForAttribute(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE);

            // Level 1 is accepted and lifts the thrust from the base 10 to 12.5.
            Assert.True(attributes.AttributesComponent.Update(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, 1));
            Assert.Equal(12.5f, model.TotalEngineThrustACCEL);
            // A level equal to the maximum count is refused, and the thrust stays at 12.5.
            Assert.False(attributes.AttributesComponent.Update(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, levels));
            Assert.Equal(12.5f, model.TotalEngineThrustACCEL);
            // Past the last level, the price and value calls give negative numbers instead of
            // throwing, and the test pins those exact returns.
            Assert.Equal(-1, attributes.GetAttributePrice(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, levels));
            Assert.Equal(-2, attributes.GetAttributeValue(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, levels));
            Assert.Equal(-1, attributes.GetAttributeValue(PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE, levels + 1));

            // A fresh model already sees 12.5, so the upgrade was saved and not just held in
            // memory.
            Assert.Equal(12.5f, new GameModel(new SeedsModel()).TotalEngineThrustACCEL);

            // After Reset, the thrust falls back to 10 and the stored index for thrust is 0.
            Assert.True(attributes.Reset());
            Assert.Equal(10, model.TotalEngineThrustACCEL);
            Assert.Equal(0, attributes.AttributesComponent.GetIndexDictionary()[PLAYER_ATTRIBUTES.THRUST_ATTRIBUTE]);
        }

        [Fact]
        public void EquippedEngineSetsTheThrustPersistsAndRemoveGoesBackToModelZero() {
            GameModel model = NewGame();
            IItemsModel items = model.ItemsModel();
            // Items are addressed by index, so the turbo engine's index is looked up from its
            // model.
            int turbo = items.GetIndexFromModel(PLAYER_ITEMS.ENGINE, UPGRADE_MODELS.ENGINE_TURBO);
            Assert.Equal(10, model.TotalEngineThrustACCEL);
            Assert.Equal(5, model.TotalBooster);
            Assert.Equal(17, model.TotalWeight);

            // Equipping the turbo replaces the current engine. Thrust goes from 10 to 15, and
            // total weight from 17 to 18.
            items.AddItem(PLAYER_ITEMS.ENGINE, turbo);
            Assert.Equal(UPGRADE_MODELS.ENGINE_TURBO, items.GetCurrentItem(PLAYER_ITEMS.ENGINE).UpgradeType);
            Assert.Equal(15, model.TotalEngineThrustACCEL);
            Assert.Equal(6, items.EngineWeight);
            Assert.Equal(18, model.TotalWeight);
            // Properties text puts each attribute on its own "NAME: value" line, with the lines
            // joined by \n and no trailing newline.
            Assert.Equal("THRUST_ATTRIBUTE: 15\nWEIGHT_ATTRIBUTE: 6", items.GetPropertiesText(PLAYER_ITEMS.ENGINE, UPGRADE_MODELS.ENGINE_TURBO));

            Assert.Equal(15, new GameModel(new SeedsModel()).TotalEngineThrustACCEL);

            // Removing an index that is not the equipped one leaves the turbo in place.
            items.RemoveItem(PLAYER_ITEMS.ENGINE, turbo + 1);
            Assert.Equal(UPGRADE_MODELS.ENGINE_TURBO, items.GetCurrentItem(PLAYER_ITEMS.ENGINE).UpgradeType);
            // Removing the equipped index falls back to ENGINE_BASIC and its thrust of 10.
            items.RemoveItem(PLAYER_ITEMS.ENGINE, turbo);
            Assert.Equal(UPGRADE_MODELS.ENGINE_BASIC, items.GetCurrentItem(PLAYER_ITEMS.ENGINE).UpgradeType);
            Assert.Equal(10, model.TotalEngineThrustACCEL);
        }

        [Fact]
        public void EarningScalesWithTheMoneyAttributeAndSpendingNeedsTheMoney() {
            GameModel model = NewGame();
            // Money level 1 makes earnings count 1.25 times: 100 earned becomes 125.
            model.AttributesModel().AttributesComponent.Update(PLAYER_ATTRIBUTES.MONEY_ATTRIBUTE, 1);

            Assert.Equal(125, model.UpdateTotalMoney(PLAYER_MONEY_EVENT.EARN, 100));
            // Spending 200 with only 125 changes nothing, and the total stays 125.
            Assert.Equal(125, model.UpdateTotalMoney(PLAYER_MONEY_EVENT.SPEND, 200));
            // Spending 100 succeeds: 125 - 100 = 25.
            Assert.Equal(25, model.UpdateTotalMoney(PLAYER_MONEY_EVENT.SPEND, 100));
            model.BestDistance = 1234;

            GameModel restarted = new GameModel(new SeedsModel());
            Assert.Equal(25, restarted.TotalMoney);
            Assert.Equal(1234, restarted.BestDistance);
        }

        [Fact]
        public void CheckPointsStopAtTheLastAndPersist() {
            GameModel model = NewGame();
            int last = model.CheckPointsPercetages[model.CheckPointsPercetages.Length - 1];

            // The loop runs Length + 1 times, one more than there are checkpoints, to show that
            // stepping past the last one stays on it.
            for (int i = 0; i <= model.CheckPointsPercetages.Length; i++) {
                model.IncreaseCheckPoint();
            }
            Assert.Equal(last, model.CheckPointPercentage);
            Assert.Equal(last, new GameModel(new SeedsModel()).CheckPointPercentage);

            model.ResetCheckPoints();
            Assert.Equal(0, model.CheckPointPercentage);
        }

        [Fact]
        public void StoresPersistAndResetToTheSeeds() {
            SeedsModel seeds = new SeedsModel();
            GameModel model = NewGame();
            // Each save writes one model's count into its store, and a fresh model reads the count
            // back through LoadAll.
            model.ItemsBoughtModel.Save(UPGRADE_MODELS.ENGINE_TURBO, 1);
            model.ItemsAvailabilityModel.Save(UPGRADE_MODELS.ENGINE_ROCKET, 1);
            Assert.Equal(1, new GameModel(seeds).ItemsBoughtModel.LoadAll()[UPGRADE_MODELS.ENGINE_TURBO]);

            Assert.True(model.ResetItemsBought());
            Assert.True(model.ResetItemsAvailability());
            // Reset restores the seed dictionaries in full. xUnit compares the dictionaries by
            // content, not by reference.
            Assert.Equal(seeds.g_InitialModelsBought, model.ItemsBoughtModel.LoadAll());
            Assert.Equal(seeds.g_InitialModelsAvailability, model.ItemsAvailabilityModel.LoadAll());
            Assert.Equal(1, seeds.g_InitialModelsBought[UPGRADE_MODELS.ENGINE_BASIC]);
            Assert.Equal(0, seeds.g_InitialModelsAvailability[UPGRADE_MODELS.ENGINE_ROCKET]);
        }
    }
}
