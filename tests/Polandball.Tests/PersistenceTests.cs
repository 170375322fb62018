/*
 * Checks that the settings and tutorial components, each backed by an XMLComponent for its enum,
 * write a value that a new instance replays through OnChangeEvent when UpdateOnStart runs. A Reset
 * then replays zero for that key.
 */
using Assets.Code.Model.Components;
using Polandball.Code.Model.Interfaces;
using Polandball.Code.Model.Taxonomy;
using Polandball.Code.Model.XML;
using System;
using System.Collections.Generic;
using Xunit;
using static Polandball.Code.Model.Taxonomy.GameTaxonomy;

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

        /// <summary>
        /// Each call to create builds a fresh component, which acts as a restart. The value
        /// therefore has to come from saved state and not from an object in memory.
        /// </summary>
        private static void AssertReplayedAfterRestartAndReset<T>(Func<IComponent<T, BasicAsset>> create, T key) where T : struct, Enum {
            // The key is reset first so that a value left by an earlier run cannot satisfy the
            // check.
            create().Reset();
            create().Update(key, 3);

            IComponent<T, BasicAsset> restarted = create();
            Dictionary<T, int> seen = new Dictionary<T, int>();
            // The handler keeps only the last value raised for each node.
            restarted.OnChangeEvent += (node, value) => seen[node] = value;

            Assert.True(restarted.UpdateOnStart());
            Assert.Equal(3, seen[key]);
            // UpdateOnStart raises one distinct key per enum member, not only for the key that was
            // changed.
            Assert.Equal(Enum.GetValues(typeof(T)).Length, seen.Count);

            Assert.True(restarted.Reset());
            // Reset raises the cleared value, 0, through the same event.
            Assert.Equal(0, seen[key]);
        }
    }
}
