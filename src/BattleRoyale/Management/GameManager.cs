/*
 * Collects chat messages: RpcSendMessage appends each one to Messages in call order and logs its
 * text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace BattleRoyale.Management {
    public class GameManager : NetworkBehaviour {
        public List<Message> Messages = new List<Message>();

        [ClientRpc]
        public void RpcSendMessage(Message message) {
            Messages.Add(message);
            Debug.Log(message.text);
        }
    }
}
