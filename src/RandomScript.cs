/*
 * Spawns random Resources prefabs. After a five-second delay, every tempoEntreItens seconds it
 * instantiates a random entry from listaPowerUps or listaObstaculos, skipping that turn when the
 * chosen list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomScript : MonoBehaviour {
	public float tempoEntreItens = 5.0f;
	public List<string> listaPowerUps = new List<string>();
	public List<string> listaObstaculos = new List<string>();
	
	void Start()
	{
		StartCoroutine("GerarItens");
	}
	
	IEnumerator GerarItens()
	{
		yield return new WaitForSeconds(5.0f);
		
		// Range(0,10) returns 0 to 9, so only 9 picks a power-up and the other nine values go to
		// obstacles. The loop has no exit, so it runs until the object is deactivated or
		// destroyed.
		while (true)
		{
			//percentual de chance para sortear um power up ou um obstáculo
			if (Random.Range(0,10) == 9)
			{
				if (listaPowerUps.Count > 0)
					Instantiate(Resources.Load(listaPowerUps[Random.Range(0, listaPowerUps.Count)]));						
			}
			else
			{
				if (listaObstaculos.Count > 0)
					Instantiate(Resources.Load(listaObstaculos[Random.Range(0, listaObstaculos.Count)]));	
			}
			
			yield return new WaitForSeconds(tempoEntreItens);
		}
	}
}
