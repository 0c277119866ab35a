// Stand-in for Unity Standard Assets' GrayscaleEffect camera image effect (no rendering here): the
// camera script only switches it on/off through `enabled`.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
