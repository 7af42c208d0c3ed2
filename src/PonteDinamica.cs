/*
 * Builds a randomly chosen layout of ponte, buraco and caixa instances as children during Awake.
 * SortearPonte picks a tier from Util.distanciaPercorrida and Util.CaixoteChallengeLevel, fills
 * two lists with three 7x4 grids and three matching 7x2 grids, and stores one random pair.
 * CriarPonte makes a ponte or buraco for every cell, and CriarCaixas places a caixa wherever its
 * grid is true. The grids are dropped afterwards, so the build happens once per instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PonteDinamica : MonoBehaviour {
	[SerializeField]
	private GameObject ponte;
	[SerializeField]
	private GameObject buraco;
	[SerializeField]
	private GameObject caixa;
	
	/// <summary>
	/// This grid is indexed [column, row], with 7 columns along x and 4 rows along y. SortearPonte
	/// replaces this initial array with one from its lists.
	/// </summary>
	private bool[,] puzzle = new bool[7,4];
	/// <summary>
	/// This grid uses the same 7 columns, with 2 rows for caixa placement.
	/// </summary>
	private bool[,] puzzle_caixas = new bool[7,2];
	
	void Awake()
	{
		// Without both the ponte and buraco prefabs nothing is built and the grids stay allocated.
		// The caixa prefab is not checked here.
		if (ponte != null && buraco != null)
		{
			// SortearPonte must run first, because both create methods read the arrays it assigns.
			SortearPonte();
			CriarPonte();
			CriarCaixas();
			
			// After these are cleared, calling CriarPonte or CriarCaixas again would throw on the
			// null arrays.
			puzzle = null;
			puzzle_caixas = null;
		}
	}
	
	void CriarCaixas()
	{
		float initialX = -1.92f;
		float initialY = -1.92f;
		float incrementoX = 0.64f;
		float incrementoY = 1.28f;
		
		for (int a = 0; a < puzzle_caixas.GetLength(0); a++)
		{
			for (int i = 0; i < puzzle_caixas.GetLength(1); i++)
			{
				// Columns step 0.64 in x starting from -1.92, and the two rows sit 1.28 apart
				// starting from -1.92. For example, [3,1] lands at (0, -0.64, 5).
				var posicaoCaixa = new Vector3(initialX + (a * incrementoX),initialY + (i * incrementoY), 5);
				if (puzzle_caixas[a,i])
				{
					GameObject novaCaixa = Instantiate(caixa, posicaoCaixa, Quaternion.identity) as GameObject;
					// The name encodes column and row, for example caixa3-1.
					novaCaixa.name = string.Format("caixa{0}-{1}", a, i);
					novaCaixa.transform.parent = this.gameObject.transform;
				}
			}
		}
	}
	
	void CriarPonte()
	{
		float initialX = -1.92f;
		float initialY = 0;
		float incrementoX = 0.64f;
		
		for (int a = 0; a < puzzle.GetLength(0); a++)
		{
			for (int i = 0; i < puzzle.GetLength(1); i++)
			{
				// Rows also step by incrementoX, so the grid is square with 0.64 spacing from
				// (-1.92, 0). For example, [6,3] sits at (1.92, 1.92, 5).
				var posicaoPonte = new Vector3(initialX + (a * incrementoX),initialY + (i * incrementoX), 5);
				GameObject celula;
				if (puzzle[a,i])
				{
					celula = Instantiate(this.ponte, posicaoPonte, Quaternion.identity) as GameObject;
					// This name is the same "column-row" string, for example "2-3", that is passed
					// to BuracoScript.DesabilitaColliderPonte below.
					celula.name = a + "-" + i;
					// A ponte in row 0 has its child collider turned into a trigger. A ponte in
					// any higher row is instead handed by name to BuracoScript.
					if (i == 0)
					{
						celula.GetComponentInChildren<Collider2D>().isTrigger = true;
					}
					else if (i > 0 && i < puzzle.GetLength(1))
					{
						// The call receives the cell's name string rather than the object, for
						// example "2-3".
						BuracoScript.DesabilitaColliderPonte(a + "-" + i);
					}
				}
				else
				{
					celula = Instantiate(this.buraco, posicaoPonte, Quaternion.identity) as GameObject;
					celula.name = a + "-" + i;
				}
				celula.transform.parent = this.gameObject.transform;
			}
		}
	}
	
	void SortearPonte()
	{
		var pontes = new List<bool[,]>();
		var caixas = new List<bool[,]>();

		// Tiers are tested in order, and each one matches on a short distance or on the stored
		// level. For example, distance 7 with level 1 takes the second tier. Distance 1 takes the
		// first tier whatever the level is, which resets the level to 1. Since each tier stores
		// the next level, builds past the thresholds climb one tier per build.
		if (Util.distanciaPercorrida < 3 || Util.CaixoteChallengeLevel == 0)
		{
			// Each ponte grid pairs by list position with the caixa grid added right after it, so
			// index k of pontes goes with index k of caixas.
			bool[,] ponte = new bool[7,4]
			{
				{false, false, false, false},
				{false, false, false, false},
				{true, false, true, true},
				{true, false, true, true},
				{true, false, true, true},
				{false, false, false, false},
				{false, false, false, false}
			};
			pontes.Add(ponte);
			
			bool[,] caixa = new bool[7,2]
			{
				{false, false},
				{false, false},
				{false, false},
				{false, true}, 
				{false, false},
				{false, false},
				{false, false}
			};
			caixas.Add(caixa);
			
			bool[,] ponte2 = new bool[7,4]
			{
				{true, false, true, true},
				{true, false, true, true},
				{true, false, true, true},
				{false, false, false, false},
				{false, false, false, false},
				{false, false, false, false},
				{false, false, false, false}
			};
			pontes.Add(ponte2);
			
			bool[,] caixa2 = new bool[7,2]
			{
				{false, false},
				{false, true},
				{false, false},
				{false, false}, 
				{false, false},
				{false, false},
				{false, false}
			};
			caixas.Add(caixa2);
			
			bool[,] ponte3 = new bool[7,4]
			{
				{false, false, false, false},
				{false, false, false, false},
				{false, false, false, false},
				{false, false, false, false},
				{true, false, true, true},
				{true, false, true, true},
				{true, false, true, true}
			};
			pontes.Add(ponte3);
			
			bool[,] caixa3 = new bool[7,2]
			{
				{false, false},
				{false, false},
				{false, false},
				{false, false}, 
				{false, false},
				{false, true},
				{false, false}
			};
			caixas.Add(caixa3);
			
			// Storing 1 means the next build at any distance of 3 or more takes the second tier.
			Util.CaixoteChallengeLevel = 1;
		}
		else if (Util.distanciaPercorrida < 6 || Util.CaixoteChallengeLevel == 1)
		{
			bool[,] ponte = new bool[7,4]
			{
				{false, false, false, false},
				{true, false, true, true},
				{true, false, true, true},
				{false, false, false, false},
				{true, false, true, true},
				{false, false, false, false},
				{false, false, false, false}
			};
			pontes.Add(ponte);
			
			bool[,] caixa = new bool[7,2]
			{
				{false, false},
				{false, true},
				{false, false},
				{false, true},
				{false, true},
				{false, false},
				{false, false}
			};
			caixas.Add(caixa);
			
			bool[,] ponte2 = new bool[7,4]
			{
				{false, false, false, false},
				{true, false, true, true},
				{false, false, false, false},
				{true, false, false, false},
				{true, false, true, true},
				{true, false, true, true},
				{false, false, true, false}
			};
			pontes.Add(ponte2);
			
			bool[,] caixa2 = new bool[7,2]
			{
				{false, false},
				{false, true},
				{false, false},
				{false, true},
				{false, false},
				{false, true},
				{false, false}
			};
			caixas.Add(caixa2);
			
			bool[,] ponte3 = new bool[7,4]
			{
				{false, false, false, false},
				{true, false, true, true},
				{false, false, false, false},
				{true, false, true, false},
				{true, false, true, true},
				{true, false, false, true},
				{false, false, false, false}
			};
			pontes.Add(ponte3);
			
			bool[,] caixa3 = new bool[7,2]
			{
				{false, false},
				{false, true},
				{false, true},
				{false, false},
				{false, false},
				{false, true},
				{false, false}
			};
			caixas.Add(caixa3);
			
			Util.CaixoteChallengeLevel = 2;
		}
		else if (Util.distanciaPercorrida < 9 || Util.CaixoteChallengeLevel == 2)
		{
			bool[,] ponte = new bool[7,4]
			{
				{true, false, false, true},
				{false, true, false, true},
				{false, false, false, false},
				{true, true, false, true},
				{false, false, false, false},
				{false, true, false, true},
				{true, false, false, true}
			};
			pontes.Add(ponte);
			
			bool[,] caixa = new bool[7,2]
			{
				{false, true},
				{false, true},
				{false, false},
				{false, false},
				{true, false},
				{false, true},
				{false, false}
			};
			caixas.Add(caixa);
			
			bool[,] ponte2 = new bool[7,4]
			{
				{true, true, false, false},
				{true, true, false, true},
				{false, false, true, true},
				{false, false, false, true},
				{false, true, false, true},
				{false, true, false, true},
				{true, false, false, true}
			};
			pontes.Add(ponte2);
			
			bool[,] caixa2 = new bool[7,2]
			{
				{false, false},
				{false, true},
				{false, true},
				{false, false},
				{false, true},
				{true, false},
				{false, false}
			};
			caixas.Add(caixa2);
			
			bool[,] ponte3 = new bool[7,4]
			{
				{true, false, false, true},
				{false, true, false, true},
				{false, false, false, false},
				{true, true, false, true},
				{false, false, false, false},
				{false, true, false, true},
				{true, false, false, true}
			};
			pontes.Add(ponte3);
			
			bool[,] caixa3 = new bool[7,2]
			{
				{false, false},
				{false, true},
				{false, true},
				{false, false},
				{false, true},
				{true, false},
				{false, false}
			};
			caixas.Add(caixa3);
			
			// Level 3 matches no tier's level test. From distance 9 on, builds take the last tier,
			// which leaves the level at 3.
			Util.CaixoteChallengeLevel = 3;
		}
		else
		{
			bool[,] ponte = new bool[7,4]
			{
				{false, false, true, false},
				{true, false, false, true},
				{false, true, false, false},
				{false, false, false, false},
				{false, false, true, true},
				{true, false, false, false},
				{true, false, false, false}
			};
			pontes.Add(ponte);
			
			bool[,] caixa = new bool[7,2]
			{
				{false, true},
				{true, true},
				{false, false},
				{false, false},
				{true, false},
				{false, true},
				{false, true}
			};
			caixas.Add(caixa);
			
			bool[,] ponte2 = new bool[7,4]
			{
				{false, false, true, false},
				{true, false, false, false},
				{false, true, true, false},
				{false, false, false, true},
				{false, false, true, false},
				{true, false, false, false},
				{false, false, true, false}
			};
			pontes.Add(ponte2);
			
			bool[,] caixa2 = new bool[7,2]
			{
				{false, true},
				{true, false},
				{false, false},
				{false, true},
				{true, false},
				{false, true},
				{false, true}
			};
			caixas.Add(caixa2);
			
			bool[,] ponte3 = new bool[7,4]
			{
				{false, false, true, false},
				{false, true, false, true},
				{true, false, false, false},
				{false, true, false, true},
				{false, false, true, false},
				{false, false, true, false},
				{true, true, false, false}
			};
			pontes.Add(ponte3);
			
			bool[,] caixa3 = new bool[7,2]
			{
				{false, true},
				{true, false},
				{false, false},
				{false, true},
				{true, false},
				{false, true},
				{false, true}
			};
			caixas.Add(caixa3);
		}

		Logger.Log(string.Format("dist: {0}, próx level: {1}, pontes {2}", Util.distanciaPercorrida, Util.CaixoteChallengeLevel, pontes.Count));
		
		// The integer Range excludes its upper bound, so rand is 0, 1 or 2. The caixa grid is
		// taken at the same index.
		int rand = UnityEngine.Random.Range(0, pontes.Count);
		this.puzzle = pontes[rand];
		this.puzzle_caixas = caixas[rand];
	}
}
