using UnityEngine;
using UnityEngine.Networking;

namespace BattleRoyale.Player {
    public class PlayerAnimation : NetworkBehaviour {
        private Animator R_Animator;

        private readonly float m_Damping = 0.15F;
        private readonly int m_HashHorizontalPara = Animator.StringToHash("Forward");
        private readonly int m_HashVerticalPara = Animator.StringToHash("Strafe");

        void Awake() {
            R_Animator = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update() {
            if (!isLocalPlayer) return;

            float _Forward = Input.GetAxis("Vertical");
            float _Strafe = Input.GetAxis("Horizontal");

            Vector2 dm = new Vector2(_Forward, _Strafe).normalized;

            R_Animator.SetFloat(m_HashHorizontalPara, dm.x, m_Damping, Time.deltaTime);
            R_Animator.SetFloat(m_HashVerticalPara, dm.y, m_Damping, Time.deltaTime);
        }
    }
}
