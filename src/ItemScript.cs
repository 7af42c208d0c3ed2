using UnityEngine;

/// <summary>
/// Item de uma linha do LevelGenerator: desce com o cenario e age quando o Player o toca. Frutas
/// contam, obstaculos (Ruim) aproximam a pororoca, e os power-ups fazem o resto nas subclasses.
/// </summary>
public class ItemScript : MonoBehaviour
{
	[SerializeField]
	private ItemType itemType;

	/// <summary>
	/// Found on every enable, since a prefab cannot hold a reference to the scene.
	/// </summary>
	protected LevelGenerator levelGenerator;

	public ItemType ItemType
	{
		get { return itemType; }
		set { itemType = value; }
	}

	/// <summary>
	/// When true the item deactivates itself once used or below the camera, so the pool can reuse
	/// it; a power-up clears it while its effect runs.
	/// </summary>
	public bool AutoDisable { get; set; }

	protected virtual void OnEnable()
	{
		levelGenerator = FindObjectOfType<LevelGenerator>();
		AutoDisable = true;
	}

	void FixedUpdate()
	{
		if (Util.GameOver)
			return;

		// Desce junto com os tiles, que so andam enquanto nao ha desafio parado na tela.
		if (levelGenerator.DesafioResolvido)
			transform.position += new Vector3(0, levelGenerator.Speed * Time.fixedDeltaTime);

		if (AutoDisable && collider2D.bounds.max.y < levelGenerator.CameraCollider.bounds.min.y)
			gameObject.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
			Pegar();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
			Pegar();
	}

	/// <summary>
	/// The collider is turned off so the item acts once; LevelGenerator.SpawnItem turns it back on.
	/// </summary>
	void Pegar()
	{
		collider2D.enabled = false;
		ExecutarAcao();
		if (AutoDisable)
			gameObject.SetActive(false);
	}

	protected virtual void ExecutarAcao()
	{
		switch (itemType)
		{
			case ItemType.Fruta:
				Util.quantidadeFrutas++;
				levelGenerator.AtualizaQuantidadeFrutas();
				break;
			case ItemType.Ruim:
				if (!Util.Invencivel)
				{
					FindObjectOfType<PlayerScript>().BlinkObject(3);
					// Runs on the level, since this item deactivates right after.
					levelGenerator.StartCoroutine(levelGenerator.AdvanceWave(2f));
				}
				break;
		}
	}

	/// <summary>
	/// Puts back on a pooled item what play changed on it.
	/// </summary>
	public void CopyProperties(ItemScript prefab)
	{
		ItemType = prefab.ItemType;
		renderer.enabled = prefab.renderer.enabled;
	}
}
