// Stands in for the ship's Thruster component: Player3D keeps a reference and calls nothing on it.
using UnityEngine;

public class Thruster : MonoBehaviour
{
}
