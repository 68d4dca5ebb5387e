/*
 * Enemy counter singleton; Awake publishes it as Instance. Spawners add to the spawned and
 * existing counts, and killEnemy moves one from existing to killed. canSpawn gates spawning by
 * both caps, and Update declares a win once the spawn total is reached and none remain.
 */
using UnityEngine;

public class ShooterController : MonoBehaviour {
	public static ShooterController Instance;

	public int killedEnemy;
	public int existingEnemy;

	public int maxExistngEnemy;
	public int maxCountOfEnemy;
	public int spawnedEnemy;

	void Awake() {
		Instance = this;
	}

	public void killEnemy() {
		killedEnemy++;
		existingEnemy--;
	}

	public bool canSpawn {
		get {
			if (existingEnemy < maxExistngEnemy && spawnedEnemy<maxCountOfEnemy) {
				return true;
			} else {
				return false;
			}
		}
	}

	protected void Update(){

		// The mode check makes the win sound play only once.
		if (spawnedEnemy >= maxCountOfEnemy && existingEnemy == 0 && UserInterface.Instance.Mode != InterfaceMode.Win) {
			UserInterface.Instance.Mode = InterfaceMode.Win;
			SoundPlayer.PlaySound("win");
		}
	}
}
