/*
 * Drives a 2D rocket each physics step from player input. UpdatePhysics first builds the thrust
 * force from the forward direction stored by the previous call and from time-ramped factors for
 * engine, boosters and push, and stores it in the model. It then sets drag, mass and gravity scale
 * on the Rigidbody2D and adds the model's total rocket force. Finally it rotates the rocket and
 * reads the new forward direction. SetRigidBody must be called before the first update.
 */
using Polandball.Code.Model.Interfaces;
using UnityEngine;

namespace Polandball.Code.Controller {
    public class RocketPhysics2_0 {

        #region Private PROPERTIES

        //Model Object
        private IModel m_Model;

        //RigidBody;
        private Rigidbody2D m_rigidBody;

        //Rocket transform
        private Transform m_rocketTransform;

        //Forward direction;
        private Vector2 m_Forward;
        #endregion

        //Gauge Changing Properties
        #region gauge_changing_properties
        //Acceleration increase rate and fall rate
        const float ACCEL_INCREASE_RATE = 0.9f, ACCEL_DECREASE_RATE = 0.3f;

        //Fall factor increases while ship descends
        const float FALL_DECREASE_RATE = 25555f;

        const float BOOSTER_INCREASE_RATE = 0.9f, BOOSTER_DECREASE_RATE = 1.3f;

        const float PUSH_INCREASE_RATE = 0.9f, PUSH_DECREASE_RATE = 1.3f;

        //Acceleration factor for the sprint
        private float m_accelFactor;

        //Falling factor of the rocket
        private float m_fallFactor;

        //Acceleration factor for the boosters
        private float m_boosterAccelFactor;

        //Acceleration factor for the impulse button
        private float m_pushAccelFactor;

        //Boost Activated
        private bool m_pushActive, m_pushActiveDec;

        #endregion

        #region Camera_zoom_properties
        private float m_HandlingFactor;
        #endregion
        #region mentainance_methods
        //Ctor
        public RocketPhysics2_0(IModel model) {
            m_Model = model;

        }

        //Rocket reference
        public void SetRigidBody(Rigidbody2D rigidBody) {
            m_rigidBody = rigidBody;
            m_rocketTransform = m_rigidBody.transform;
        }

        //Update physics
        public void UpdatePhysics(float horizontalAxis, bool brake, bool useBoosters, bool triggerPush, bool makeKinematic) {
            PhysicsCalculations(brake, useBoosters,triggerPush, makeKinematic);
            ApplyForceAndComputeConstraints(makeKinematic);
            // Rotation runs last, so the forward vector it stores is the one the next call thrusts
            // along; on the very first call m_Forward is still zero and only the fall term acts.
            RotateUsingAxesAndGetNewForward(horizontalAxis);
        }

        //Reset counters
        public void ResetRocketStartTime() {
            // The fall and push factors are left as they are.
            m_accelFactor = 0;
            m_boosterAccelFactor = 0;
            m_pushActive = false;
            m_pushActiveDec = false;
        }

        public float GetAerodinamicityFactor() {
            return m_Model.TotalAerodinamicityDrag;
        }
        #endregion

        public float GetHandlingFactor() {
            return m_HandlingFactor;
        }

        /// <summary>
        /// Overwritten from the model's handling on every update, so a value set here lasts only
        /// until the next UpdatePhysics call.
        /// </summary>
        public void SetHandlingFactor(float factor) {
            m_HandlingFactor = factor;
        }
        #region physics_methods
        private void PhysicsCalculations(bool brake, bool useBoosters, bool triggerPush, bool attenuate) {
            //Compute forces
            ComputeEngineThrustForce(m_Forward, brake, useBoosters, triggerPush, attenuate);
            ComputeTotalRocketForce();
        }

        /// <summary>
        /// The force is the sum of four terms, each scaled by its ramp factor: engine thrust;
        /// booster thrust, only while boosters are held; push at 1.2 times engine thrust while the
        /// push is rising or decaying; and a downward pull of m_fallFactor. The factors are updated
        /// after the force is built, so they take effect on the next call.
        /// </summary>
        private void ComputeEngineThrustForce(Vector2 forward, bool brake, bool useBoosters, bool triggerPush, bool attenuate) {
            //Compute base force
            m_Model.EngineThrustFORCE = forward * m_Model.ItemsModel().EngineWeight * m_Model.TotalEngineThrustACCEL * m_accelFactor +
                                        (useBoosters ? forward * m_Model.ItemsModel().EngineWeight * m_Model.TotalBooster * m_boosterAccelFactor : Vector2.zero) +
                                        ((m_pushActive || m_pushActiveDec) ? forward * m_Model.ItemsModel().EngineWeight * m_Model.TotalEngineThrustACCEL * 1.2f * m_pushAccelFactor : Vector2.zero) +
                                         Vector2.down * m_fallFactor;
            
            //Manipulate the acceleration factors as time goes by
            if (!brake) {
                //Increase the ship acceleration
                if (m_accelFactor < 1f) {
                    // The check happens before adding, so the factor can slightly pass 1: 0.99 +
                    // 0.9 × 0.02 = 1.008. From zero it reaches 1 in about 1.1 s.
                    m_accelFactor += ACCEL_INCREASE_RATE * Time.deltaTime;
                }

                //Decrease the ship fall
                if (m_fallFactor > 0f) {
                    // May go below zero for one call; the else branch then clamps it to zero.
                    m_fallFactor -= FALL_DECREASE_RATE * Time.deltaTime;
                }
                else {
                    m_fallFactor = 0;
                }

            }
            else {
                // While braking from full thrust, thrust fades over about 3.3 s and the fall pull
                // grows at the same constant the free state removes it with; once the factor is at
                // or below zero, neither changes.
                if (m_accelFactor > 0) {
                    //Decrease the ship acceleration
                    m_accelFactor -= ACCEL_DECREASE_RATE * Time.deltaTime;

                    //Increase the ship fall
                    m_fallFactor += FALL_DECREASE_RATE * Time.deltaTime;
                }
            }
            
            
            if (useBoosters) {
                if (m_boosterAccelFactor < 1f) {
                    m_boosterAccelFactor += BOOSTER_INCREASE_RATE * Time.deltaTime;
                }
            }
            else {
                // Boosters decay faster than they build: about 0.77 s from full, versus about 1.1
                // s to fill.
                if (m_boosterAccelFactor > 0) {
                    m_boosterAccelFactor -= BOOSTER_DECREASE_RATE * Time.deltaTime;
                }
            }

            // A single press starts a cycle; holding the input re-arms m_pushActive on each call,
            // which keeps the factor at its peak.
            if (triggerPush) {
                m_pushActive = true;
            }

            if (m_pushActive) {
                // From zero the factor climbs past 1.95 in about 2.2 s, then the decaying state
                // takes over and brings it back to zero in about 1.5 s, after which the push term
                // drops out.
                if(m_pushAccelFactor < 1.95f) {
                    m_pushAccelFactor += PUSH_INCREASE_RATE * Time.deltaTime;
                }
                else {
                    m_pushActive = false;
                    m_pushActiveDec = true;
                }
            }
            else {
                if (m_pushAccelFactor > 0f) {
                    m_pushAccelFactor -= PUSH_DECREASE_RATE * Time.deltaTime;
                }
                else {
                    m_pushActiveDec = false;
                }
                
            }
            
        }
        
        private void ComputeTotalRocketForce() {
            m_Model.TotalRocketFORCE = m_Model.EngineThrustFORCE;
        }
        #endregion

        #region vector_setters
        public Vector3 TotalRocketForce() {
            return m_Model.TotalRocketFORCE;
        }
        #endregion

        private void ApplyForceAndComputeConstraints(bool makeKinematic) {
            if (!makeKinematic) {
                m_rigidBody.drag = GetAerodinamicityFactor();
                m_rigidBody.angularDrag = GetAerodinamicityFactor();
                m_rigidBody.gravityScale = 9.8f;
                m_rigidBody.mass = m_Model.TotalWeight;

                m_rigidBody.AddForce(m_Model.GetTotalRocketForce(), ForceMode2D.Force);
            }
            else {
                // Nothing in this class sets isKinematic back to false, and no force is added on
                // this path.
                m_rigidBody.isKinematic = true;
            }
        }

        private void RotateUsingAxesAndGetNewForward(float horizontalAxis) {
            m_HandlingFactor = m_Model.TotalHandling;
            // The angle is in degrees per call and is not scaled by time: an axis of 1 with
            // handling 2 turns the rocket 2 degrees clockwise each update.
            m_rocketTransform.Rotate(new Vector3(0, 0, 1), -horizontalAxis * m_HandlingFactor);
            m_Forward = m_rocketTransform.up;
        }
    }
}
