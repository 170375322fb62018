using Polandball.Code.Model;
using UnityEngine;

namespace Polandball.Code.Controller {
    /// <summary>
    /// The rocket's script: on Start it creates the model and the physics over the rocket's body,
    /// then flies one step per fixed update from the player's input.
    /// </summary>
    public class RocketController : MonoBehaviour {
        private RocketPhysics2_0 m_RocketPhysics;

        void Start() {
            this.m_RocketPhysics = new RocketPhysics2_0(new GameModel(new SeedsModel()));
            this.m_RocketPhysics.SetRigidBody(this.GetComponent<Rigidbody2D>());
        }

        void FixedUpdate() {
            this.m_RocketPhysics.UpdatePhysics(Input.GetAxis("Horizontal"), Input.GetButton("Brake"), Input.GetButton("Boost"), Input.GetButtonDown("Push"), false);
        }
    }
}
