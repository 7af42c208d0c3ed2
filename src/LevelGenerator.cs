/*
 * Runs an endless vertical scroller. It stacks background and foreground sprite pairs upward from
 * the bottom of the camera collider and scrolls them down on each physics step. Once enough tile
 * height has been laid, a challenge prefab takes the next slot. While DesafioResolvido is true,
 * FixedUpdate moves the tiles, adds to the distance, recycles tiles and lays rows of items on a
 * five-column grid. When the scrolled challenge reaches its stop point, a timer pushes the wave
 * sprite upward toward game over, and public ChallengeClear restores scrolling, raises the speed
 * and picks the distance to the next challenge.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
	#region VARIAVEIS GLOBAIS
	WaveTransition transicaoOnda;
	[SerializeField] PauseScreen pauseScreen;
	[SerializeField] Button gameOverClose;
	[SerializeField] BoxCollider2D cameraCollider;
    /// <summary>
    /// Tile height still to lay before a challenge is created. Each placed tile subtracts its
    /// height, and a negative value triggers a challenge.
    /// </summary>
    public float distanciaParaCriarDesafio = 30;
    /// <summary>
    /// Replaced by each challenge's tempoParaDesafio. It is the time the wave takes to rise its
    /// full 5 units.
    /// </summary>
    float tempoTotalParaGameOver = 10;
	float sinValue;
	float zonaNeutraAposObstaculo = 3;
	[SerializeField] SpriteRenderer wave;
	[SerializeField] Slider waveSlider;
	[SerializeField] Text distanceText;
	[SerializeField] Text frutaQtdeText;
	public bool desafioCriado;
    [SerializeField] Sprite[] backgrounds;
	[SerializeField] Sprite[] foregrounds;
	[HideInInspector] List<SpriteRenderer> backgroundRenderers;
	[HideInInspector] List<SpriteRenderer> foregroundRenderers;
	[HideInInspector] List<ItemScript> itemsSpawned;
	[SerializeField] SpriteRenderer backgroundBase;
	[SerializeField] SpriteRenderer foregroundBase;
	[SerializeField] Challenge[] challengePrefabs;
	[SerializeField] Challenge tutorialChallenge;
	/// <summary>
	/// Scroll distance left before the current challenge halts play. FixedUpdate decreases it by
	/// abs(Speed) times the step time.
	/// </summary>
	private float distanciaParaDesafio;
	float tempoParaGameOver = 0;
	Challenge desafioAtual;
	float timeToSpawnItem = 0f;
	[SerializeField] ItemScript[] itensBons;
	[SerializeField] ItemScript[] itensRuins;
	[SerializeField] ItemScript[] itensFrutas;
	[SerializeField] Collider2D[] sideColliders;
	[SerializeField] PlayerScript player;
	/// <summary>
	/// A negative value moves tiles downward. ChallengeClear subtracts 0.4 each time, so scrolling
	/// gets faster.
	/// </summary>
	[SerializeField][Range(-20, 10)] public float Speed = -2f;
	/// <summary>
	/// While scrolling, the wave eases toward y = -pororocaValue. ChallengeClear adds 1 and
	/// AdvanceWave subtracts from it.
	/// </summary>
	float pororocaValue = 12.71f;
	float lineSize = 1f;
	/// <summary>
	/// Counts down with scrolling. When it reaches zero or below, a new item row is due, and it is
	/// reset to lineSize afterward.
	/// </summary>
	float distanceToGenerate = 2f;
	int cols = 5;
	float border = 0.5f;
	float lastDistance;
	[SerializeField] MusicManager musicManager;
	/// <summary>
	/// Column of the item-free path for the next row, kept within 0..cols-1.
	/// </summary>
	int nextCol;
	/// <summary>
	/// Step of -1, 0 or 1 applied to the path on the previous row.
	/// </summary>
	int lastGenerateDirection;
	#endregion

	#region PROPRIEDADES
	public BoxCollider2D CameraCollider { get { return cameraCollider; } }

	public int DesafiosResolvidos { get; private set; }

	public bool DesafioResolvido { get; private set; }
	
	public bool UpdateWavePosition{get;set;}

	public bool MortoNoDesafio { get; set; }

	public float Dificuldade { get; private set; }

	public MusicManager MusicManager { get { return musicManager; } set { musicManager = value; } }

	public Challenge DesafioAtual { get { return desafioAtual; } set { desafioAtual = value; } }

	public int ChestsChallenges { get; internal set; }

	public int ButtonsChallenges { get; internal set; }

	public int LeverChallenges { get; internal set; }

	public int BoxChallenges { get; internal set; }
	#endregion

	#region METODOS ABSTRATOS
	void Awake()
	{
		Util.GameOver = false;
		this.transicaoOnda = GameObject.FindObjectOfType<WaveTransition>();
		if (!this.transicaoOnda)
		{
			this.transicaoOnda = (Instantiate(Resources.Load<WaveTransition>("Prefabs/Onda"))) as WaveTransition;			
		}
	}

	// Use this for initialization
	void Start()
	{
		ApplicationModel.Load();
		Util.distanciaPercorrida = 0;
		Util.CaixoteChallengeLevel = 0;
		Util.quantidadeFrutas = 0;
		AtualizaQuantidadeFrutas();
		Dificuldade = 1;
		nextCol = Random.Range(0, cols);
		Util.GameOver = false;
		Util.SpeedUp = 0;
		Util.Invencivel = false;
		this.DesafioResolvido = true;
		this.DesafiosResolvidos = 0;
		backgroundRenderers = new List<SpriteRenderer>();
		foregroundRenderers = new List<SpriteRenderer>();
		itemsSpawned = new List<ItemScript>();
		this.GeraBackgroundsDinamicamente();
		UpdateWavePosition=true;
		StartCoroutine (WaitToOpenTransition ());
	}

	IEnumerator WaitToOpenTransition()
	{
		yield return new WaitForSeconds(0.2f);		
		if (this.transicaoOnda)
		{			
			this.transicaoOnda.AnimarOndaParaBaixo();
		}
	}

	void OnApplicationQuit()
	{
		if (Util.GameOver)
		{
			
			GA.API.Design.NewEvent("Quit:GameOver");	

		}
		else
		{
			GA.API.Design.NewEvent("Quit:Gameplay");	
		}
	}

	void GeraBackgroundsDinamicamente()
	{
		// Sorting by top edge puts the lowest tile first, as the recycle candidate, and the
		// highest tile last, as the stacking anchor.
		foregroundRenderers = foregroundRenderers.OrderBy(b => b.bounds.max.y).ToList();
		backgroundRenderers = backgroundRenderers.OrderBy(b => b.bounds.max.y).ToList();

		var lastBackground = backgroundRenderers.LastOrDefault();
		// Keeps stacking until the top tile's bottom edge reaches 7.24. With empty lists,
		// lastBackground is null, so the loop runs at least once.
		while (lastBackground == null || lastBackground.bounds.min.y < 7.24f)
		{
			var background = backgroundRenderers.FirstOrDefault();
			SpriteRenderer foreground;
			// The lowest tile is reused only when it has scrolled entirely below the camera
			// collider. Otherwise a new pair is added to both lists together, which keeps their
			// indices aligned for FixedUpdate.
			if (lastBackground != null && background != null
				&& background.bounds.max.y < CameraCollider.bounds.min.y)
			{
				background = backgroundRenderers.FirstOrDefault();
				foreground = foregroundRenderers.FirstOrDefault();
			}
			else
			{
				background = Instantiate(backgroundBase) as SpriteRenderer;
				foreground = Instantiate(foregroundBase) as SpriteRenderer;
				backgroundRenderers.Add(background);
				foregroundRenderers.Add(foreground);
			}

			// Example: with 30 remaining and tiles 10 high, the values go 20, 10, 0, -10, so the
			// fourth tile triggers the challenge.
			distanciaParaCriarDesafio -= background.bounds.size.y;
			SpriteRenderer backgroundChallenge = null;
			SpriteRenderer foregroundChallenge = null;
			if (distanciaParaCriarDesafio < 0)
			{
				// Setting this flag stops FixedUpdate from calling this method again until
				// ChallengeClear resets it.
				desafioCriado = true;
				//gerar desafio
				if(ApplicationModel.ShowTutorial)
				{
					this.DesafioAtual = Instantiate(this.tutorialChallenge) as Challenge;
				}
				else
				{
					this.DesafioAtual = Instantiate(this.challengePrefabs[UnityEngine.Random.Range(0, this.challengePrefabs.Length)]) as Challenge;
				}
				backgroundChallenge = background;
				foregroundChallenge = foreground;
				// The challenge sprite takes this tile's slot, and the tile pair is moved above it
				// further down.
				background = this.DesafioAtual.GetComponent<SpriteRenderer>();
				distanciaParaDesafio = background.bounds.min.y + DesafioAtual.ondeParar;
				tempoTotalParaGameOver = DesafioAtual.tempoParaDesafio;
				this.MusicManager.SetMusic(this.DesafioAtual.Musica);
			}
			else
			{
				background.gameObject.SetActive(true);
				background.sprite = backgrounds[UnityEngine.Random.Range(0, backgrounds.Length)];
				foreground.sprite = foregrounds[UnityEngine.Random.Range(0, foregrounds.Length)];
			}

			var pos = Vector3.zero;
			// Sprites are positioned by their centre, so half the height is added to sit the
			// sprite on the previous top edge, or on the camera collider's bottom when there is no
			// tile yet.
			pos.y = lastBackground == null ? CameraCollider.bounds.min.y : lastBackground.bounds.max.y;
			background.transform.position = new Vector3(0, pos.y + background.bounds.extents.y);
			foreground.transform.position = new Vector3(0, pos.y + foreground.bounds.extents.y);
			background.transform.parent = transform;
			foreground.transform.parent = transform;

			if (backgroundChallenge != null)
			{
				// The displaced tile pair is placed directly on top of the challenge sprite.
				backgroundChallenge.transform.position = new Vector3(0, background.bounds.max.y + backgroundChallenge.bounds.extents.y);
				foregroundChallenge.transform.position = new Vector3(0, background.bounds.max.y + foregroundChallenge.bounds.extents.y);
				backgroundChallenge.transform.parent = transform;
				foregroundChallenge.transform.parent = transform;
			}

			// Recomputed after positioning because the value set above used the challenge's bounds
			// before it was moved.
			if (distanciaParaCriarDesafio < 0)
			{
				distanciaParaDesafio = background.bounds.min.y + (DesafioAtual != null ? DesafioAtual.ondeParar : 0f);
			}

			lastBackground = background;
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if (!Application.isEditor && !focusStatus && !Util.GameOver)
			pauseScreen.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{
		// Escape closes the game-over panel through a simulated click if it is showing. Otherwise
		// it toggles pause, but only while the game is running.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (gameOverClose.gameObject.activeInHierarchy)
				gameOverClose.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
			else if (!Util.GameOver)
				pauseScreen.gameObject.SetActive(!pauseScreen.gameObject.activeSelf);
		}
	}

	float colSize;

	void FixedUpdate()
	{
		if (Util.GameOver)
			return;

		// Example: a distance of 6 gives a difficulty of 3.
		Dificuldade = (Util.distanciaPercorrida / 3f) + 1f;

		if (this.DesafioResolvido)
		{
			AtualizaKilometragem();
			#region movimenta os backgrounds e foregrounds pra baixo
			for (int i = 0; i < backgroundRenderers.Count; i++)
			{
				// One index serves both lists because tiles are always added in pairs.
				backgroundRenderers[i].transform.position += new Vector3(0, Speed * Time.fixedDeltaTime);
				foregroundRenderers[i].transform.position += new Vector3(0, Speed * Time.fixedDeltaTime);
			}
			#endregion

			if (desafioCriado)
			{
				// When this reaches zero, scrolling stops until ChallengeClear runs, and the
				// game-over timer restarts.
				distanciaParaDesafio -= Mathf.Abs(Speed) * Time.fixedDeltaTime;
				if (distanciaParaDesafio <= 0)
				{
					this.DesafioResolvido = false;
					tempoParaGameOver = 0f;
				}
			}

			if (this.DesafioAtual != null)
			{
				// The challenge is not in the renderer lists, so it is moved separately at the
				// same speed.
				this.DesafioAtual.transform.position += new Vector3(0, Speed * Time.fixedDeltaTime);
			}

			if (!desafioCriado)
				GeraBackgroundsDinamicamente();

			GenerateItem();
			for (int i = 0; i < sideColliders.Length; i++)
			{
				// Uses the flag as it stands after this step, so the colliders switch off on the
				// step in which the challenge is reached.
				sideColliders[i].enabled = this.DesafioResolvido;
			}
		}

		if(UpdateWavePosition)
		{
			#region mexe com pororoca
			if (this.DesafioResolvido)
			{
				// The wave closes in on its rest point by at most 0.1 per step. The distance grows
				// by abs(Speed) times the step time, divided by 100.
				wave.transform.position = new Vector3(0, Mathf.MoveTowards(wave.transform.position.y, -pororocaValue, 0.1f));
				Util.distanciaPercorrida += Mathf.Abs(Speed) * Time.fixedDeltaTime / 100;
				AtualizaKilometragem();
			}
			else
			{

				// The wave rises linearly by 5 over tempoTotalParaGameOver. Example: with a total
				// of 10 and 5 seconds elapsed, it sits at -pororocaValue + 2.5.
				wave.transform.position = new Vector3(0, -pororocaValue + (5 * (tempoParaGameOver / this.tempoTotalParaGameOver)));
				tempoParaGameOver += Time.fixedDeltaTime;

				if (tempoParaGameOver > tempoTotalParaGameOver)
				{
					this.MortoNoDesafio = true;
					StartCoroutine(GameObject.FindObjectOfType<DeathZoneScript>().AnimWaveGameOver());
				}
			}
			#endregion
		}

		// The smoothed gap between the player and the wave drives the slider: a gap of 7.21 or
		// more gives 0, and no gap gives 1.
		var currentDistance = (player.renderer.bounds.max.y - wave.bounds.max.y);
		lastDistance = Mathf.SmoothStep(lastDistance, currentDistance, Time.fixedDeltaTime * 5);
		waveSlider.value = Mathf.InverseLerp(7.21f,0,lastDistance);
	}

	void GenerateItem()
	{
		timeToSpawnItem -= Time.fixedDeltaTime;
		distanceToGenerate += Speed * Time.fixedDeltaTime;
		// Example: extents.x of 3 with a border of 0.5 gives (2.5 * 2) / 5 = 1 unit per column.
		colSize = (CameraCollider.bounds.extents.x - border) * 2 / cols;

		//Sorteia itens para spawnar (ou nao)
		if (distanceToGenerate <= 0 && timeToSpawnItem <= 0)
		{
			// No rows are laid while a challenge exists. The counter is re-armed so the check
			// retries one line later.
			if (this.DesafioAtual != null)
			{
				distanceToGenerate = lineSize;
				return;
			}
			//decide a direção aleatória dos proximos itens
			int generateDir = 0;
			// The threshold is max(90 - 10 * difficulty, 10). At difficulty 1 the path turns 20%
			// of the time, and from difficulty 8 it turns 90% of the time.
			if (HasToGenerate(10, 90))
			{
				//Delicia pseudo-aleatoria......
				bool sorteado = false;
				// Retries until the step keeps the path on the grid and does not reverse the
				// previous step. A step of 0 always qualifies, so the loop ends.
				while (!sorteado)
				{
					generateDir = Random.Range(-1, 2);

					if (nextCol + generateDir >= 0 && nextCol + generateDir < cols)
					{
						if (generateDir != -lastGenerateDirection || generateDir == 0)
						{
							sorteado = true;
						}
					}
				}
			}

			int generateCol = nextCol;
			float factor = 0;
			float limit = 85f;
			// A fruit has a 15% chance on the path column, with id 1 chosen 15% of the time.
			// Failing that, a good item gets a 5% chance.
			int id = Random.value < 0.15f ? 1 : 0;
			if (!HasToSpawnItem(factor, limit, generateCol, ItemType.Fruta, id))
			{
				// Se a fruta nao aparecer gera um aleatorio de qualquer tipo
				factor = 0;
				limit = 95;
				HasToSpawnItem(factor, limit, generateCol, ItemType.Bom);
			}

			int right, left;
			right = nextCol;
			left = nextCol;

			// Works outward from the path on both sides, rolling Ruim items with threshold max(100
			// - 5 * difficulty, 5). That gives 5% at difficulty 1. The first hit on a side stops
			// rolling on that side. At i == 1, the neighbour the path came from or is heading to
			// is skipped, so that cell stays open.
			for (var i = 1; i < cols; i++)
			{
				factor = 5f;
				limit = 100;

				//lado esquerdo
				if (right == nextCol && ((lastGenerateDirection != 1 && generateDir != -1) || i != 1))
				{
					generateCol = nextCol - i;
					if (HasToSpawnItem(factor, limit, generateCol, ItemType.Ruim))
					{
						right = generateCol;
					}
				}

				//lado direito
				if (left == nextCol && ((lastGenerateDirection != -1 && generateDir != 1) || i != 1))
				{
					generateCol = nextCol + i;
					if (HasToSpawnItem(factor, limit, generateCol, ItemType.Ruim))
					{
						left = generateCol;
					}
				}
			}

			if (right != nextCol)
			{
				// With factor and limit both 0 the roll always passes, so every column beyond the
				// first hit is filled, forming a wall.
				for (var i = right - 1; i >= 0; i--)
				{
					HasToSpawnItem(0, 0, i, ItemType.Ruim);
				}
			}
			if (left != nextCol)
			{
				for (var i = left + 1; i < cols; i++)
				{
					HasToSpawnItem(0, 0, i, ItemType.Ruim);
				}
			}

			lastGenerateDirection = generateDir;
			nextCol = nextCol + generateDir;

			//Reinicia a distancia para gerar a proxima linha de itens
			distanceToGenerate = lineSize;
		}
	}

	bool HasToGenerate(float levelFactor, float limit)
	{
		var sorteado = (UnityEngine.Random.value * 100f);
		var chanceToSpawn = limit - (levelFactor * Dificuldade);
		// Passes when a roll in 0..100 reaches max(limit - factor * difficulty, factor), so the
		// chance never exceeds 100 - factor percent.
		return sorteado >= (chanceToSpawn > levelFactor ? chanceToSpawn : levelFactor); //adiciona uma chance de cair a cada level up 
	}

	bool HasToSpawnItem(float levelFactor, float limit, int col, ItemType itemType, int? itemID = null)
	{
		bool hasSpawn = false;
		// Out-of-range columns return false without using a random roll.
		if (col >= 0 && col < cols && HasToGenerate(levelFactor, limit))
		{
			SpawnItem(col, itemType, itemID);
			hasSpawn = true;
		}

		return hasSpawn;
	}

	#region Itens
	/// <summary>
	/// se precisar instanciar algum item pra fazer teste
	/// </summary>
	/// <param name="itemType"></param>
	public void SpawnItem(ItemType itemType, Vector3 position, int? itemID = null)
	{
		ItemScript itemPrefab = null;
		ItemScript[] itens = null;
		switch (itemType)
		{
			case ItemType.Ruim:
				itens = itensRuins;
				break;
			case ItemType.Fruta:
				itens = itensFrutas;
				break;
			case ItemType.Bom:
			case ItemType.SpeedUp:
			case ItemType.Invincible:
				itens = itensBons;
				break;
			default:
				itens = itensRuins;
				break;
		}

		//sormeia se nao for passado o id
		if (
			!itemID.HasValue ||
			(itemID.HasValue && itemID.Value < 0) ||
			(itemID.HasValue && itemID.Value >= itens.Length)
		)
			itemID = UnityEngine.Random.Range(0, itens.Length);

		//generate item
		itemPrefab = itens[itemID.Value];
		//verifica se ja tem desse item e n foi spawnado
		ItemScript item = itemsSpawned.FirstOrDefault(i => !i.gameObject.activeSelf && i.name == itemPrefab.name);
		if (item == null)
		{
			item = (Instantiate(itemPrefab)) as ItemScript;
			itemsSpawned.Add(item);
			item.name = itemPrefab.name;
		}
		else
		{
			item.CopyProperties(itemPrefab);
		}

		item.gameObject.SetActive(true);
		item.collider2D.enabled = true;
		//posiciona o novo item
		item.transform.position = position;
	}

	private void SpawnItem(int col, ItemType itemType, int? itemID = null)
	{
		// The column centre is the left edge plus the border plus col * colSize plus half a
		// column. Example: centre 0, extents 3, border 0.5 and colSize 1 put col 0 at x = -2.
		Vector3 position = new Vector3(CameraCollider.bounds.center.x - CameraCollider.bounds.extents.x
									+ border
									+ (col * colSize)
									+ (colSize / 2),
									CameraCollider.bounds.max.y + lineSize + (lineSize + distanceToGenerate));
		SpawnItem(itemType, position, itemID);
	}
	#endregion

	void AtualizaKilometragem()
	{
		if (distanceText != null)
			distanceText.text = Util.distanciaPercorrida.ToString("0.00") + " km";
	}

	public void AtualizaQuantidadeFrutas()
	{
		if (frutaQtdeText != null)
			frutaQtdeText.text = Util.quantidadeFrutas.ToString();
	}

	public void ChallengeClear()
	{
		Logger.Log("challenge Clear");
		// Moves the wave's rest point one unit lower.
		this.pororocaValue++;
		GA.API.Design.NewEvent("Gameplay:ChallengeCleared:" + this.DesafioAtual.ChallengeName);
		this.DesafiosResolvidos++;
		if(Dificuldade == 0)
		{
			Dificuldade = 1;
		}
		Speed -= 0.4f;
		this.DesafioResolvido = true;
		desafioCriado = false;
		// A whole number from 50 to 169, scaled by a factor from 1 to the difficulty, plus five
		// times the speed. Example: 100 * 1.5 + 2.4 * 5 = 162.
		distanciaParaCriarDesafio = UnityEngine.Random.Range(50, 170) * UnityEngine.Random.Range(1f, this.Dificuldade) + Mathf.Abs(this.Speed) * 5;
		this.MusicManager.PlayMusicDefault();
		// Gives a 3-second gap with no items after a cleared challenge.
		timeToSpawnItem = zonaNeutraAposObstaculo;
	}

	public IEnumerator AdvanceWave(float force)
	{
		// Each frame removes a delta-time fraction of what remains, so the shift decays. Example:
		// force 100 gives 5, and about 4.3 of it is applied over the 2 seconds.
		float remainingForce = force * 0.05f;
		float time = 0;
		float totalTime = 2;
		while (time < totalTime)
		{
			time += Time.deltaTime;
			float diff = Mathf.Lerp(0, remainingForce, Time.deltaTime);
			remainingForce -= diff;
			pororocaValue -= diff;
			yield return null;
		}
	}

	public int GetDificulty(int? max=null)
	{
		int nivel = Mathf.FloorToInt(Dificuldade);

		if(max != null)
		{
			// Example: a difficulty of 3.7 with max 2 returns 2.
			nivel = nivel > max.Value ? max.Value : nivel;
		}

		return nivel;
	}

	#endregion
}
