/*
 * Drives RocketPhysics2_0 and RocketController against the stub Rigidbody2D, which only sums the
 * forces added to it. Fly runs UpdatePhysics frame by frame at a deltaTime of 0.02 and checks that
 * the upward force grows each frame. The tests check the mass and drag taken from the model, the
 * turn from handling, the restart of the force ramp, boosters, kinematic mode, and the controller
 * as the host would call it.
 */
using Polandball.Code.Controller;
using Polandball.Code.Model;
using System;
using UnityEngine;
using Xunit;

namespace Polandball.Tests {
    public class RocketTests {
        [Fact]
        public void ThrustBuildsUpTheTurnFollowsHandlingAndResetRestartsTheRamp() {
            GameModel model = ModelTests.NewGame();
            Rigidbody2D body = new GameObject().AddComponent<Rigidbody2D>();
            RocketPhysics2_0 physics = Fly(model, body, 5, false);

            Assert.Equal(model.TotalWeight, body.mass);
            Assert.Equal(model.TotalAerodinamicityDrag, body.drag);
            // Five frames at axis 1 are expected to turn the rocket by -5 times TotalHandling
            // degrees, with no deltaTime factor. With a handling of 2, for example, that gives -10
            // degrees and up ≈ (0.1736, 0.9848).
            double heading = -5 * model.TotalHandling * Math.PI / 180;
            Assert.Equal(-Math.Sin(heading), body.transform.up.x, 4);
            Assert.Equal(Math.Cos(heading), body.transform.up.y, 4);

            physics.ResetRocketStartTime();
            // The stub sums every force added, so the total is cleared to measure a single update.
            body.totalForce = Vector2.zero;
            physics.UpdatePhysics(0, false, false, false, false);
            // After ResetRocketStartTime, the first update adds no upward force, so the ramp
            // starts again from zero.
            Assert.Equal(0, body.totalForce.y);
        }

        [Fact]
        public void BoostersAddTheirThrust() {
            Rigidbody2D plain = new GameObject().AddComponent<Rigidbody2D>();
            Rigidbody2D boosted = new GameObject().AddComponent<Rigidbody2D>();
            Fly(ModelTests.NewGame(), plain, 3, false);
            Fly(ModelTests.NewGame(), boosted, 3, true);

            // Only the last frame's force is compared, since Fly clears the total before each
            // frame.
            Assert.True(boosted.totalForce.y > plain.totalForce.y);
        }

        [Fact]
        public void MakeKinematicAddsNoForce() {
            Rigidbody2D body = new GameObject().AddComponent<Rigidbody2D>();
            RocketPhysics2_0 physics = new RocketPhysics2_0(ModelTests.NewGame());
            physics.SetRigidBody(body);
            Time.deltaTime = 0.02f;

            // Passing true for the last three flags on both calls is expected to make the body
            // kinematic and add no force.
            physics.UpdatePhysics(0, false, true, true, true);
            physics.UpdatePhysics(0, false, true, true, true);

            Assert.True(body.isKinematic);
            Assert.Equal(0, body.totalForce.y);
            // The mass stays at the stub's default of 0, so no weight from the model is copied
            // onto the body in this mode.
            Assert.Equal(0, body.mass);
        }

        [Fact]
        public void TheControllerFliesFromTheInputAsTheHostRunsIt() {
            // Called only for its resets of saved state; the model it returns is not used.
            ModelTests.NewGame();
            GameObject rocket = new GameObject();
            Rigidbody2D body = rocket.AddComponent<Rigidbody2D>();
            rocket.AddComponent<RocketController>();
            // SendMessage calls Start by reflection on each component that has it, in the same way
            // the host calls FixedUpdate below.
            rocket.SendMessage("Start");
            Time.deltaTime = 0.02f;
            Input.SetAxis("Horizontal", -1);

            // Starting at -1 lets a first frame with zero force still pass.
            float last = -1;
            for (int frame = 0; frame < 5; frame++) {
                body.totalForce = Vector2.zero;
                rocket.SendMessage("FixedUpdate");
                Assert.True(body.totalForce.y > last);
                last = body.totalForce.y;
            }
            // An axis of -1 is expected to turn the rocket counterclockwise: with up = (-sin a,
            // cos a), x < 0 means the angle a is positive.
            Assert.True(rocket.transform.up.x < 0);
        }

        /// <summary>
        /// Flies the given frames with the axis at 1 and checks that the force added grows each
        /// frame; the body keeps the last frame's force.
        /// </summary>
        private static RocketPhysics2_0 Fly(GameModel model, Rigidbody2D body, int frames, bool useBoosters) {
            RocketPhysics2_0 physics = new RocketPhysics2_0(model);
            physics.SetRigidBody(body);
            // Time.deltaTime is a shared static, so each test sets it before flying.
            Time.deltaTime = 0.02f;

            float last = -1;
            for (int frame = 0; frame < frames; frame++) {
                // Cleared each frame because the stub body sums every force ever added.
                body.totalForce = Vector2.zero;
                physics.UpdatePhysics(1, false, useBoosters, false, false);
                Assert.True(body.totalForce.y > last);
                last = body.totalForce.y;
            }
            return physics;
        }
    }
}
