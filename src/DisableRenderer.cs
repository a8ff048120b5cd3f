using UnityEngine;

public class DisableRenderer : MonoBehaviour {


	//No pinta el objeto con el renderer, si es el Player para no hacer tapaderas con objetos que auque tienen un Alpha. Puede empeorar
	//la visibilidad y no es un recurso necesario para el juego.
	void OnTriggerEnter(Collider other)
		{
			// Hides this object while the player is inside, so the player stays visible.
			if(other.gameObject.tag == "Player" )
			{
				 renderer.enabled = false;
				
			}
		}
		
			void OnTriggerExit(Collider other)
		{
			if(other.gameObject.tag == "Player" )
			{
				 renderer.enabled = true;
				
			}
		}
		
		/// <summary>
		/// Stay repeats the hide, so another script turning the renderer back on is overridden.
		/// </summary>
		void OnTriggerStay(Collider other)
		{
			if(other.gameObject.tag == "Player" )
			{
				 renderer.enabled = false;
				
			}
		}
}
