using UnityEngine;

public class ParticleObject : MonoBehaviour {
}
