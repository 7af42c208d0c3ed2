/*
 * One store entry. It compares its pathAnimator with the saved chosen character and its
 * upper-cased nome with the purchased list, then shows either the selection menu or the purchase
 * menu. Buying deducts valorCompra from the saved fruit count, records the purchase and refreshes
 * this entry. Selecting saves pathAnimator and has the parent StoreCharacter refresh every entry,
 * so only the new choice's button is non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCharacterProperties : MonoBehaviour {
	
	public string pathAnimator;
	public string nome;
	bool comprado;
	bool escolhido;
	public int valorCompra = 99999;

	[SerializeField]
	private GameObject menuSelecao;
	[SerializeField]
	private GameObject menuCompra;
	[SerializeField]
	private Text textValorCompra;
	public StoreCharacter store;

	// Use this for initialization
	void Awake () {
		if (pathAnimator == Util.GetPlayerEscolhido ()) {
			escolhido = true;
		}

		if (Util.GetPlayersComprados ().Contains (nome.ToUpper ())) {
			comprado = true;
		}

		if (textValorCompra != null) {
			textValorCompra.text = valorCompra.ToString();
		}
	}

	void Start () {
		HabilitaBotoes ();
	}
	
	public void HabilitaBotoes () {
		escolhido = pathAnimator == Util.GetPlayerEscolhido ();
		comprado = Util.GetPlayersComprados ().Contains (nome.ToUpper ());

		if (comprado) {
			menuCompra.SetActive(false);
			menuSelecao.SetActive(true);
			Button b = gameObject.GetComponentInChildren<Button> ();
			// GetComponentInChildren skips inactive objects, so the Button found here is not one
			// under the just-hidden menuCompra.
			b.interactable = !escolhido;
		} else {
			menuSelecao.SetActive(false);
			menuCompra.SetActive(true);
			int frutas = BestScore.RecoverFrutas ();
			// For example, a price of 100 with 80 fruits disables the buy button. With 100 or more
			// fruits, the button is left as it is.
			if (valorCompra > frutas) {
				Button b = gameObject.GetComponentInChildren<Button> ();
				b.interactable = false;
			}
		}
	}

	public void Comprar () {
		Debug.Log ("comprar");
		Util.AddPlayerComprado (nome);
		// The balance comes from the stored count, so 150 fruits and a price of 100 save 50.
		int valorAtual = BestScore.RecoverFrutas () - valorCompra;
		StartCoroutine(BestScore.SaveFrutas (valorAtual));
		comprado = true;
		escolhido = false;
		FindObjectOfType<StoreMenu>().UpdateFrutas();
		this.HabilitaBotoes ();
		GA.API.Business.NewEvent("Skins:Raoni", "Fruits", valorCompra);
	}

	public void Selecionar() {
		Util.SavePlayerEscolhido (pathAnimator);
		store.UpdateStates ();
	}

}
