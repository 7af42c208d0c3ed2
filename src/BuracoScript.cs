/*
 * Turns this cell into a passable one when an object with the configured tag collides with it. It
 * then switches the colliders of neighbouring cells whose sprite name contains PONTE to triggers.
 * Cells are found by names in the form "row-column".
 */
using UnityEngine;

/// <summary>
/// Buraco script.
/// </summary>
public class BuracoScript : MonoBehaviour
{
	
	/// <summary>
	/// Set once the cell is filled. Nothing here sets it back to false.
	/// </summary>
	public bool estaCheio;
    [SerializeField]
    private Sprite spriteNoBuraco;
	
	public string tagQuePodeCairNoBuraco = "caiNoBuraco";

	/// <summary>
	/// Raises the collision enter2 d event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	private void OnCollisionEnter2D(Collision2D coll)
    {
		if (coll.gameObject.tag == tagQuePodeCairNoBuraco) 
		{
               // With no sprite assigned, the collision has no effect and the colliding object
               // survives.
               if(spriteNoBuraco != null)
               {
                  gameObject.GetComponentInChildren<SpriteRenderer>().sprite = spriteNoBuraco;
                  estaCheio = true;
				  Destroy(coll.gameObject);
				  // As a trigger, the filled cell stops blocking movement.
				  gameObject.collider2D.isTrigger = true;
				  // The name must be "row-column" for the neighbour lookup.
				  DesabilitaColliders(gameObject.name);
               }
		}
    }

	/// <summary>
	/// The target is found by name with GameObject.Find, so an unknown name does nothing. Only its
	/// first child Collider2D is changed.
	/// </summary>
	public static void DesabilitaColliderPonte(string nome)
	{
		var objParaDesabilitar = GameObject.Find(nome);
		
		if(objParaDesabilitar != null)
		{
			var spriteRender = objParaDesabilitar.GetComponentInChildren<SpriteRenderer>();
			
			// ToUpper makes the match ignore case.
			if(spriteRender != null && spriteRender.sprite != null && spriteRender.sprite.name.ToUpper().Contains("PONTE"))
			{
				objParaDesabilitar.GetComponentInChildren<Collider2D>().isTrigger = true;
			}
		}
	}
    
	void DesabilitaColliders(string nome)
	{
		var todosOsNomes = nome.Split('-');
		// int.Parse throws if the name is not two numbers joined by '-'.
		var linha = int.Parse(todosOsNomes[0]);
		var coluna = int.Parse(todosOsNomes[1]);
		
		// For "3-2", the neighbours are "2-2", "4-2" and "3-3", limited to rows 0–6 and columns up
		// to 3.
		if(linha > 0){
			DesabilitaColliderPonte( ((linha-1) + "-" + coluna));
		}
		if(linha < 6){
		   DesabilitaColliderPonte((linha+1) + "-" +coluna);
        }
		if(coluna < 3){
			DesabilitaColliderPonte(linha+"-"+(coluna+1));
		}
	}
	
}
