using UnityEngine;

/// <summary>
/// The in-game log view that a debug build adds beside the LogManager. The log itself goes to the
/// console and the log file; there is no screen overlay to draw it on here.
/// </summary>
public class InGameLog : MonoBehaviour
{
}
