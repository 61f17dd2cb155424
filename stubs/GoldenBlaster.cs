// Stand-in for the GoldenBlaster asset-store effect component: the scripts only hold a reference.
using UnityEngine;

public class GoldenBlaster : MonoBehaviour { }
