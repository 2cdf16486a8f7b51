/*
 * Drives the local player's Animator Forward and Strafe parameters from movement input, smoothed
 * over time.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace BattleRoyale.Player {
    public class PlayerAnimation : NetworkBehaviour {
        private Animator R_Animator;

        private readonly float m_Damping = 0.15F;
        private readonly int m_HashForwardPara = Animator.StringToHash("Forward");
        private readonly int m_HashStrafePara = Animator.StringToHash("Strafe");

        void Awake() {
            R_Animator = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update() {
            if (!isLocalPlayer) return;

            float _Forward = Input.GetAxis("Vertical");
            float _Strafe = Input.GetAxis("Horizontal");

            // Normalizing keeps diagonal input at unit length: Vertical 1 and Horizontal 1 become
            // about 0.707 each.
            Vector2 _direction = new Vector2(_Forward, _Strafe).normalized;

            // The damping of 0.15 eases each parameter toward its target instead of snapping to
            // it.
            R_Animator.SetFloat(m_HashForwardPara, _direction.x, m_Damping, Time.deltaTime);
            R_Animator.SetFloat(m_HashStrafePara, _direction.y, m_Damping, Time.deltaTime);
        }
    }
}
