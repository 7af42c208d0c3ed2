/*
 * An invincibility pickup built on ItemScript. When its action runs, it hides its renderer, sets
 * Util.Invencivel, reasserts that flag every frame for tempoAtivo seconds, and then clears it and
 * deactivates its own object.
 */
using UnityEngine;
using System.Collections;

public class PowerUpInvencivel : ItemScript {
	private float tempoRestante;
	public float tempoAtivo = 5;
	
	protected override void OnEnable()
	{
		base.OnEnable();
		this.AutoDisable = true;
		ItemType = ItemType.Invincible;
	}
	
	protected override void ExecutarAcao()
	{
		base.ExecutarAcao();
		this.AutoDisable = false;
		Logger.Log(string.Format("ativou {0}", this.name));
		this.renderer.enabled = false;
		Util.Invencivel = true;
		this.StartCoroutine(DesabilitaPoder());
	}
	
	IEnumerator DesabilitaPoder()
	{
		tempoRestante = tempoAtivo;
		while (tempoRestante > 0)
		{
			// Setting the flag every frame keeps it true for the whole duration, even if something
			// else clears it in between.
			Util.Invencivel = true;
			
			tempoRestante -= Time.deltaTime;
			yield return null;
		}
		Logger.Log(string.Format("DESativou {0}", this.name));
		Util.Invencivel = false;
		this.gameObject.SetActive(false);
	}
}
