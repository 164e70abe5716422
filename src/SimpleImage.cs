/*
 * Registers this object as a sprite with a LinkedSpriteManager in Start, taking the manager from
 * the grandparent's ManagerSelect by TipoManager when none is assigned. Call and SetOffset made
 * before the sprite exists are remembered through Late and LateOffset and replayed once Start has
 * created it.
 */
using UnityEngine;

public class SimpleImage : MonoBehaviour
{
	public LinkedSpriteManager Manager;
	public Sprite ThisSp;
	public Vector2 Dimencion, Posicionsprite;
	public int Ancho,Alto;
	public bool BillBoard;
	public int TipoManager;
	public Transform Padre;
	
	bool Late=false;
	bool LateOffset = false;
	Vector2 Posicion=Vector2.zero;
	
	void Start(){
		if(Manager==null)
		{
			Manager=Padre.parent.GetComponent<ManagerSelect>().Managers[TipoManager];
		}
		ThisSp=Manager.AddSprite(gameObject,Ancho,Alto,Posicionsprite,Dimencion,BillBoard);
		if(Late){
			Late=false;
			Call(true);
		}
		if(LateOffset){
			LateOffset=false;
			SetOffset(Posicion);
		}
	}
	

	public void Call(bool Estado){
		
		if(ThisSp != null){
			if(ThisSp.hidden){
				Manager.ShowSprite(ThisSp);
			}			
			if(Estado==false){				
				Manager.HideSprite(ThisSp);
				gameObject.active=false;
			}
		}
		else{
			if(Estado==false){				
				gameObject.active=false;
			}
			else{
				Late=true;
			}
		}
	}	
	
	
	public void SetOffset(Vector2 Position){
		if(ThisSp != null){
			// Maps x as (0.5 - x) * 2, so 0.25 becomes 0.5 and 0.5 becomes 0; y is used unchanged.
			Position.x=(0.5f-Position.x)*2;
			ThisSp.lowerLeftUV=Position;
		}
		else{
			LateOffset=true;
			
			Posicion =Position;
		}
	}
	
	public void PutScale(Gif SpriteIce){
		SpriteIce.SetScale(Ancho*1.5f,Alto);
	}
	
	public void Show(){
		if(gameObject.active){	
			Manager.ShowSprite(ThisSp);
		}
	}
	
	public void Hide(){
		Manager.HideSprite(ThisSp);
	}
	
	public void ActDes(float pos){
		Posicion = Posicionsprite;
		Posicion.y=pos;
		ThisSp.lowerLeftUV=Posicion;
	}
	
	
}
