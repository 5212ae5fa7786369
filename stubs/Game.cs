// Stand-in for the game's classes that the plugins read.
using System.Collections.Generic;
using UnityEngine;

public class BoomboxItem : MonoBehaviour
{
    public AudioClip[] musicAudios;

    void Start()
    {
    }
}

public class ManualCameraRenderer : MonoBehaviour
{
    public int targetTransformIndex;
    public List<TransformAndName> radarTargets;
}

public class TransformAndName
{
    public Transform transform;
    public string name;
    public bool isNonPlayer;
}

public class DeadBodyInfo : MonoBehaviour
{
    public PlayerControllerB playerScript;
}

public class PlayerControllerB : MonoBehaviour
{
    public string playerUsername;
}
