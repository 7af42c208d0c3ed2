/*
 * A speed pickup built on ItemScript. Its action hides the renderer, runs
 * levelGenerator.AdvanceWave(-2) as a coroutine, lowers levelGenerator.Speed by 2 and raises
 * Util.SpeedUp. After tempoAtivo seconds it undoes the speed and counter changes and deactivates
 * the object.
 */
using UnityEngine;
using System.Collections;

public class PowerUpVelocidade : ItemScript {
	public float tempoAtivo = 5;
	
	protected override void OnEnable()
	{
		base.OnEnable();
		ItemType = ItemType.SpeedUp;
		this.AutoDisable = true;
	}
	
	protected override void ExecutarAcao()
	{
		base.ExecutarAcao();
		this.AutoDisable = false;
		Logger.Log(string.Format("ativou {0}", this.name));
		// Both coroutines run on this object, so the SetActive(false) at the end also stops
		// AdvanceWave if it is still running.
		this.StartCoroutine(levelGenerator.AdvanceWave(-2f));
		this.renderer.enabled = false;
		levelGenerator.Speed -= 2;
		// This is a counter rather than a flag, so overlapping pickups each add and remove one.
		// PlayerScript shows dash while it is above zero.
		Util.SpeedUp++;
		this.StartCoroutine(DesabilitaPoder());
	}
	
	IEnumerator DesabilitaPoder()
	{
		yield return new WaitForSeconds(tempoAtivo);
		Logger.Log(string.Format("DESativou {0}", this.name));
		levelGenerator.Speed += 2;
		Util.SpeedUp--;
		this.gameObject.SetActive(false);
	}
}
