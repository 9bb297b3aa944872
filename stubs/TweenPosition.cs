// Stand-in for NGUI's TweenPosition (the UI library's position tween), which can't be had here:
// only the type, which Attribute names.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
}
