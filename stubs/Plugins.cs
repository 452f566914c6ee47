// Stand-ins for the other plugins: DOTween's tween component, the vehicle controller (RCC, its fields
// only: no driving physics) and the path mover (SWS). They keep what the scripts set.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>The tween last restarted or played.</summary>
        public string playing;

        public void DORestart(bool fromHere) => Play("restart", "");
        public void DORestartById(string id) => Play("restart", id);
        public void DOPlayById(string id) => Play("play", id);

        void Play(string how, string id)
        {
            playing = id;
            Console.WriteLine($"[DOTween] {name}: {how} {id}".TrimEnd());
        }
    }
}

namespace SWS
{
    public class bezierMove : MonoBehaviour { }
}

public class RCC_Settings
{
    public static readonly RCC_Settings instance = new RCC_Settings();
    public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float TPSDistance, TPSHeight;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float minEngineSoundVolume, maxEngineSoundVolume;
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
}
