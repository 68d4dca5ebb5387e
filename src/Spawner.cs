/*
 * Spawns groups of bots around this position, each aimed at botTarget. One group spawns in Start,
 * then another every spawnTime seconds while ShooterController allows it.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject botPrefab;
	public Transform botTarget;

	public int spawnCount;
	public float spawnSpread;
	public float spawnTime;

	private float timer;

	private Transform tform;

	void Start() {
		tform = transform;
		Spawn();
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > spawnTime) {
			timer = 0;
			if (ShooterController.Instance.canSpawn) {
				Spawn ();
				// Group size grows after each timed spawn. Starting at 2, the groups are 2
				// (Start), 2, 3, 4.
				spawnCount++;
			}
		} else {
			timer += Time.deltaTime;
		}
	}

	private void Spawn(){
		// Counts rise by the whole group before its bots exist. canSpawn was checked only once for
		// that group.
		ShooterController.Instance.existingEnemy += spawnCount;
		ShooterController.Instance.spawnedEnemy += spawnCount;
		for (int i = 0; i < spawnCount; i++) {
			// Each bot gets a random x and z offset within ±spawnSpread at the spawner's height.
			Vector3 spawnPos = new Vector3(tform.position.x + Random.Range(-spawnSpread, spawnSpread), tform.position.y, tform.position.z + Random.Range(-spawnSpread, spawnSpread));
			Bot bot = ((GameObject)Instantiate(botPrefab, spawnPos, botPrefab.transform.rotation)).GetComponent<Bot>();
			bot.target = botTarget;
		}
	}
}
