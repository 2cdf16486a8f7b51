// Stand-in for the Unity engine: the networking members that the scripts call; server and client are this one process.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking;

public class NetworkBehaviour : MonoBehaviour {
    public bool isLocalPlayer;
}

public class SyncVarAttribute : Attribute { }

public class CommandAttribute : Attribute { }

public class ClientRpcAttribute : Attribute { }

public class NetworkManager : MonoBehaviour {
    public static NetworkManager singleton;
    public List<Transform> startPositions = new List<Transform>();

    void Awake() { singleton = this; }
    public Transform GetStartPosition() { return startPositions[Random.generator.Next(startPositions.Count)]; }
}
