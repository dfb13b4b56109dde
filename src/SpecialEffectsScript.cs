/*
 * Spawns a particle burst at a point through one static Instance set in Awake, which also draws
 * the effect in the "Galaxy" sorting layer at order -50; each copy is destroyed after its start
 * lifetime.
 */
using UnityEngine;

public class SpecialEffectsScript : MonoBehaviour {
	public static SpecialEffectsScript Instance;

	public ParticleSystem fireEffect;

	void Awake()
	{
		if( Instance != null ) {
			Debug.LogError("Multiple instances of SpecialEffectsHelper!");
		}
		Instance = this;
		fireEffect.GetComponent<Renderer>().sortingLayerName = "Galaxy";
		fireEffect.GetComponent<Renderer>().sortingOrder = -50;
	}

	public void Explosion(Vector3 position)
	{
		instantiate(fireEffect, position);
	}

	ParticleSystem instantiate(ParticleSystem prefab, Vector3 position)
	{
		ParticleSystem newParticleSystem = Instantiate(prefab, position, Quaternion.identity) as ParticleSystem;
		Destroy(newParticleSystem.gameObject, newParticleSystem.startLifetime);
		return newParticleSystem;
	}
}
