/*
 * Tracks a networked player's health, kills, deaths and death state, and handles damage, death and
 * respawn. Damage enters through CmdTakeDamage on the server, which calls RpcTakeDamage so each
 * client subtracts it. Reaching zero health disables the listed components and the collider, and
 * Respawn restores them after three seconds at a network start position. Setup records which
 * components began enabled so ResetPlayer can restore that state, then applies client settings
 * read from a config file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace BattleRoyale.Player {
    public class PlayerBase : NetworkBehaviour {
        [SyncVar] private bool _isDead = false;
        public bool IsDead {
            get { return _isDead; }
            protected set { _isDead = value; }
        }

        private readonly string ClientConfig = "config.cfg";
        public readonly float MaxHealth = 100;

        [SyncVar]
        public int kills;
        [SyncVar]
        public int deaths;
        [SyncVar]
        public float currentHealth;

        [HideInInspector]
        public string DisplayName;

        /// <summary>
        /// Re-reads and parses the config file on every access.
        /// </summary>
        public List<Config> Configuration {
            get { return LoadConfig.ParseConfigurations(LoadConfig.ParseFile(ClientConfig)); }
        }

        public Behaviour[] ActiveComponents;
        public bool[] WasEnabled;

        public void Setup() {
            // The snapshot must be taken before ResetPlayer, which restores components from
            // WasEnabled.
            WasEnabled = new bool[ActiveComponents.Length];
            for (int _i = 0; _i < WasEnabled.Length; _i++) {
                WasEnabled[_i] = ActiveComponents[_i].enabled;
            }

            ResetPlayer();

            SetConfigProperties();
        }

        // Use this for initialization
        void Start() {
            Setup();

            if (!isLocalPlayer) return;

            SetCursor(false);
        }

        // Update is called once per frame
        void Update() {
            if (!isLocalPlayer) return;

            if (Input.GetKeyDown(KeyCode.K)) {
                CmdTakeDamage(100);
            }
        }

        void SetConfigProperties() {
            foreach (Config _config in Configuration) {
                SetConfig(_config.varName, _config.value);
            }
        }

        void SetConfig(string _varName, string _value) {
            // Unrecognized names fall through with no effect.
            switch (_varName) {
                case "FieldOfView":
                    // Invariant culture makes a value like 90.5 parse the same in every locale.
                    Camera.main.fieldOfView = float.Parse(_value, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "Sensitivity":
                    break;
            }
        }

        public void SetCursor(bool _state) {
            // false hides and locks the cursor for play; true shows and frees it for menus.
            if (!_state) {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            } else {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }
        }

        void ResetPlayer() {
            IsDead = false;

            for (int i = 0; i < ActiveComponents.Length; i++) {
                ActiveComponents[i].enabled = WasEnabled[i];
            }

            Collider m_Collider = GetComponentInChildren<Collider>();
            if (m_Collider != null)
                m_Collider.enabled = true;

            currentHealth = MaxHealth;
        }

        [Command]
        public void CmdTakeDamage(float damage) {
            // Rejects NaN and non-positive amounts before anything reaches the clients.
            if (float.IsNaN(damage) || damage <= 0f) return;

            RpcTakeDamage(damage);
        }

        [ClientRpc]
        public void RpcTakeDamage(float damage) {
            // Blocks further damage, and a second Die, while the player is dead.
            if (IsDead) return;

            currentHealth -= damage;

            Debug.Log("Hello");

            // UpdateUI is only subscribed on the local player, so other copies skip the refresh.
            if (GetComponent<UIBase>().UpdateUI != null)
                GetComponent<UIBase>().UpdateUI();

            if (currentHealth <= 0) {
                Die();
            }
        }

        void Die() {
            IsDead = true;

            for (int i = 0; i < ActiveComponents.Length; i++) {
                ActiveComponents[i].enabled = false;
            }

            Collider m_Collider = GetComponentInChildren<Collider>();
            if (m_Collider != null)
                m_Collider.enabled = false;

            StartCoroutine(Respawn());
        }

        IEnumerator Respawn() {
            // The dead state lasts three seconds before health, components and collider are
            // restored.
            yield return new WaitForSeconds(3f);

            ResetPlayer();

            Transform m_startTransform = NetworkManager.singleton.GetStartPosition();
            transform.position = m_startTransform.position;
            transform.rotation = m_startTransform.rotation;

            if (GetComponent<UIBase>().UpdateUI != null)
                GetComponent<UIBase>().UpdateUI();
        }
    }
}
