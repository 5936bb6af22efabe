// Stand-in for the UniShare plugin: only its component type is referenced.
using UnityEngine;

public class UniShare : MonoBehaviour
{
}
