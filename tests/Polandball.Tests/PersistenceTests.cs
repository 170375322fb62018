using Assets.Code.Model.Components;
using Polandball.Code.Model.Components;
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Code.Model.XML;
using System;
using System.Collections.Generic;
using Xunit;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;
using Attribute = Polandball.Code.Model.Taxonomy.Attribute;

// The tests share PlayerPrefs and the XML files, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Polandball.Tests {
    public class PersistenceTests {
        [Fact]
        public void SettingsValueIsReplayedAfterRestartAndReset() {
            AssertReplayedAfterRestartAndReset(() => new SettingsComponent(new XMLComponent<PLAYER_SETTINGS>()), PLAYER_SETTINGS.MUSIC);
        }

        [Fact]
        public void TutorialProgressIsReplayedAfterRestartAndReset() {
            AssertReplayedAfterRestartAndReset(() => new TutorialComponent(new XMLComponent<TUTORIALS>()), TUTORIALS.SHOP_TUTORIAL);
        }

        [Fact]
        public void AttributeLevelIsReplayedAfterRestart() {
            Dictionary<PLAYER_ATTRIBUTES, Attribute[]> map = new Dictionary<PLAYER_ATTRIBUTES, Attribute[]>();
            foreach (PLAYER_ATTRIBUTES attribute in Enum.GetValues(typeof(PLAYER_ATTRIBUTES))) {
                map[attribute] = new[] { new Attribute(0, true, 100), new Attribute(50, true, 120) };
            }
            AttributesComponent saved = new AttributesComponent(new PlayerPrefsAttributes());
            saved.SetIndexDictionary(new Dictionary<PLAYER_ATTRIBUTES, int>());
            saved.SetMapDictionary(map);
            saved.Reset();
            saved.Update(PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE, 1);

            AttributesComponent restarted = new AttributesComponent(new PlayerPrefsAttributes());
            restarted.SetIndexDictionary(new Dictionary<PLAYER_ATTRIBUTES, int>());
            restarted.SetMapDictionary(map);
            float fuel = 0;
            restarted.OnChangePlayerAttributeEvent += (attribute, value) => {
                if (attribute == PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE) {
                    fuel = value;
                }
            };

            Assert.True(restarted.UpdateOnStart());
            Assert.Equal(1, restarted.GetIndexDictionary()[PLAYER_ATTRIBUTES.FUEL_ATTRIBUTE]);
            Assert.Equal(120, fuel);
        }

        [Fact]
        public void UpgradeModelsStoreRestoresItsInitialValues() {
            Dictionary<UPGRADE_MODELS, int> initial = new Dictionary<UPGRADE_MODELS, int>();
            foreach (UPGRADE_MODELS model in Enum.GetValues(typeof(UPGRADE_MODELS))) {
                initial[model] = model == UPGRADE_MODELS.ENGINE_BASIC ? 1 : 0;
            }
            ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> store = new XMLUpgradeModels("TestModels.xml", initial);
            store.DeleteAll();
            store.Save(UPGRADE_MODELS.ENGINE_TURBO, 1);

            ISaveActions<UPGRADE_MODELS, Dictionary<UPGRADE_MODELS, int>> restarted = new XMLUpgradeModels("TestModels.xml", initial);
            Assert.Equal(1, restarted.LoadAll()[UPGRADE_MODELS.ENGINE_TURBO]);

            restarted.DeleteAll();
            Assert.Equal(initial, restarted.LoadAll());
        }

        private static void AssertReplayedAfterRestartAndReset<T>(Func<IComponent<T, BasicAsset>> create, T key) where T : struct, Enum {
            create().Reset();
            create().Update(key, 3);

            IComponent<T, BasicAsset> restarted = create();
            Dictionary<T, int> seen = new Dictionary<T, int>();
            restarted.OnChangeEvent += (node, value) => seen[node] = value;

            Assert.True(restarted.UpdateOnStart());
            Assert.Equal(3, seen[key]);
            Assert.Equal(Enum.GetValues(typeof(T)).Length, seen.Count);

            Assert.True(restarted.Reset());
            Assert.Equal(0, seen[key]);
        }
    }
}
