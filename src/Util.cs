/*
 * Keeps process-wide game state in static fields, plus helpers that pause or resume Unity time and
 * persist the chosen player animator and owned players in PlayerPrefs. StopTime does nothing while
 * a loading screen runs, and ResumeTime restarts time only when neither the pause nor the tutorial
 * flag is set. Owned players are stored as one '#'-joined uppercase string, merged on read with
 * the built-in free entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class Util : MonoBehaviour
{

    public static bool GamePaused;
    public static bool Invencivel;
    public static bool ShowingTutorial { get; internal set; }
    public static bool LoadingScreen { get; internal set; }
    public static int SpeedUp;

    public static float health = 100.0f;
    public static float Volume = 0.1f;
    public static float Velocidade = -50.0f;

    public static int Pontos;
    public static float BestRun;
    public static int ChestsChallenges { get; internal set; }

    public static bool GameOver;

    public static float distanciaPercorrida;
    public static int quantidadeFrutas;

    public static int CaixoteChallengeLevel;

    /// <summary>
    /// WaveTransition waits with WaitForSeconds, which counts scaled time, so stopping time during
    /// a load would stall the scene change.
    /// </summary>
    public static void StopTime()
    {
        if (!Util.LoadingScreen)
            Time.timeScale = 0;
    }

    /// <summary>
    /// force clears both flags first so time always resumes; without it an open pause or tutorial
    /// keeps time stopped.
    /// </summary>
    public static void ResumeTime(bool force = false)
    {
        if (force)
            Util.ShowingTutorial = Util.GamePaused = false;

        if (!Util.GamePaused && !Util.ShowingTutorial)
            Time.timeScale = 1;
    }

    public static bool primeiraExecucaoMenu = false;


    private static string tagPlayerEscolhido = "playerEscolhido";
    private static string pathPlayerEscolhidoDefault = "Players/Animator/Player1";
    private static string playersGratis = "AGUIRI#IAÇA";
    private static string tagPlayersComprados = "tagPlayersComprados";
    public static RuntimeAnimatorController LoadPlayerEscolhido()
    {
        string playerPath = GetPlayerEscolhido();
        return Instantiate(Resources.Load<RuntimeAnimatorController>(playerPath)) as RuntimeAnimatorController;
    }

    public static void SavePlayerEscolhido(string path)
    {
        PlayerPrefs.SetString(tagPlayerEscolhido, path);
        PlayerPrefs.Save();
    }

    public static string GetPlayerEscolhido()
    {
        return PlayerPrefs.GetString(tagPlayerEscolhido, pathPlayerEscolhidoDefault);
    }

    public static List<string> GetPlayersComprados()
    {

        List<string> playersComprados = new List<string>(PlayerPrefs.GetString(tagPlayersComprados, string.Empty).Split('#'));

        // Free entries are uppercased and appended only when absent, so they are always in the
        // result but never duplicated.
        string[] playersGratisSplit = playersGratis.ToUpper().Split('#');
        foreach (string str in playersGratisSplit)
        {
            if (!playersComprados.Contains(str))
                playersComprados.Add(str);
        }

        return playersComprados;
    }

    public static void AddPlayerComprado(string playerName)
    {
        List<string> playersComprados = GetPlayersComprados();

        // Names are stored uppercase; because the list comes from GetPlayersComprados, the saved
        // string also ends up including the free entries.
        if (!playersComprados.Contains(playerName.ToUpper()))
        {
            playersComprados.Add(playerName.ToUpper());

            PlayerPrefs.SetString(tagPlayersComprados, string.Join("#", playersComprados.ToArray()));
            PlayerPrefs.Save();
        }


    }
}
