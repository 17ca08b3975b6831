using UnityEngine;

// The parking sensor's display.
public class SensorUI : MonoBehaviour
{
}
