using UnityEngine;

public class FireBall : MonoBehaviour {
	[SerializeField]
	private ParticleSystem fire;

	public void SetColor(Color color)
	{
		// Restarts the system so new particles use the color. The true argument includes child
		// systems.
		fire.startColor = color;
		fire.Stop(true);
		fire.Play(true);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		// Only objects tagged "Zombie" destroy the ball. Other hits leave it alive.
		if (col.transform.tag == "Zombie")
		{
			Destroy(gameObject);
		}
	}
}
