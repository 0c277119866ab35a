// Stand-in for NGUI's UITable (a list layout); the scripts only look it up, none of its members.
using UnityEngine;

public class UITable : MonoBehaviour
{
}
