/*
 * Drives the store screen: Awake reuses an existing wave transition or spawns one from Resources
 * and shows the saved fruit total, Start lowers the wave, and Home spawns a new wave that loads
 * the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenu : MonoBehaviour
{
    private WaveTransition transicaoOnda;

    [SerializeField]
    private Text totalFrutasText;

    // Use this for initialization
    void Awake()
    {
        transicaoOnda = FindObjectOfType<WaveTransition>();
        if (!transicaoOnda)
        {
            transicaoOnda = Instantiate(Resources.Load<WaveTransition>("Prefabs/Onda")) as WaveTransition;
        }
        UpdateFrutas();
    }

    void Start()
    {
        transicaoOnda.AnimarOndaParaBaixo();
    }

    public void Home_Clicked()
    {
        transicaoOnda = Instantiate(Resources.Load<WaveTransition>("Prefabs/Onda")) as WaveTransition;
        transicaoOnda.StartAnimation("menu");
    }

    public void UpdateFrutas()
    {
        // The text reference is optional, so without it the total is simply not shown.
        if (totalFrutasText != null)
        {
            totalFrutasText.text = BestScore.RecoverFrutas().ToString();
        }
    }
}
