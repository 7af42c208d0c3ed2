/*
 * Keeps a best distance and a fruit count in PlayerPrefs. Start uses the label's own text as a
 * format string and fills it with the best distance at two decimals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BestScore : MonoBehaviour
{
	#region Variáveis Publícas
	[SerializeField]
	private Text bestRun;

	#endregion

	#region Variáveis Privadas
	private static string tagBestRun = "bestRun";
	private static string tagFrutas = "quantidadeFrutas";

	#endregion

	#region Funções
	// Use this for initialization
	void Start ()
	{
		if(bestRun!=null)
			bestRun.text = string.Format( bestRun.text,PlayerPrefs.GetFloat (tagBestRun, 0f).ToString("0.00"));
	}

	public static bool SaveKM(float distance)
	{
		try 
		{
			// With nothing stored the best reads as 0, so any positive distance is saved and
			// returns true, but an equal distance is not.
			if(distance > PlayerPrefs.GetFloat(tagBestRun, 0f))
			{
				PlayerPrefs.SetFloat(tagBestRun, distance);
				PlayerPrefs.Save ();

				return true;
			}
		} 
		catch 
		{
		}

		return false;				
	}

	/// <summary>
	/// As an iterator, this saves nothing until its enumerator is first advanced.
	/// </summary>
	public static IEnumerator SaveFrutas(int quantidade)
	{
		try 
		{
			PlayerPrefs.SetInt(tagFrutas, quantidade );
			PlayerPrefs.Save ();
		}catch {}

		yield return null;
	}

	public static int RecoverFrutas()
	{
		return PlayerPrefs.GetInt ( tagFrutas, 0);
	}

	#endregion
}
