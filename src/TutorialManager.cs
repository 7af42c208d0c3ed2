using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    [SerializeField]
    private TutorialScreen movementTutorial;

    [SerializeField]
    private TutorialScreen clickTutorial;

    [SerializeField]
    private LevelGenerator levelGenerator;

    [SerializeField]
    private Transform clickTransform;

    private bool movementShown = false;
    private bool clickShown = false;

    private float timeToShowMovementTutorial = 2f;
    // Use this for initialization
    void Start()
    {
        // When the tutorial is off the object is disabled, so Update never runs.
        if (!ApplicationModel.ShowTutorial) // Não mostra o tutorial para quem já passou
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!movementShown)
        {
            timeToShowMovementTutorial -= Time.deltaTime;
            if (timeToShowMovementTutorial < 0)
            {
                movementTutorial.gameObject.SetActive(true);
                movementShown = true;
            }
        }

        // Only a gate room has levers to point at.
        if (!clickShown && !levelGenerator.DesafioResolvido && levelGenerator.DesafioAtual is GateChallenge)
        {
            // Pega o primeiro que está ativo
            LeverScript[] leverList = (levelGenerator.DesafioAtual as GateChallenge).LeverList;
            // If no lever is active, clickTransform keeps its old position but the tutorial still
            // shows.
            for (int i = 0; i < leverList.Length; i++)
            {
                if (leverList[i].gameObject.activeSelf)
                {
                    clickTransform.position = leverList[i].transform.position;
                    break;
                }
            }

            Logger.Log("Mostra o tutorial");
            clickTutorial.gameObject.SetActive(true);
            clickShown = true;
            // Cleared here so later runs skip the tutorial.
            ApplicationModel.ShowTutorial = false;
        }

    }
}
