/*
 * Disposes of its object delay seconds after Start; a negative delay turns this off. With isCache
 * set, the object is returned to the pool or registered with it, and it is destroyed only if both
 * fail.
 */
using UnityEngine;
using System.Collections;

public class AutoDispose : MonoBehaviour {

	public bool isCache = false;
	public float delay = -1;
	public int preloadAmount = 2;
	private void Start() {
		if (delay >= 0) {
			if(isCache){
				StartCoroutine(CacheRes(delay));
			}else{
				DestroyObject(this.gameObject, delay);
			}
		}
	}
	
	public void DestroyThis() {
		this.delay = 0;
		this.Start();
	}
	
	IEnumerator CacheRes(float time) {
		yield return new WaitForSeconds(time);
		
		var isReturnSucceed = PrefabPoolManager.Instance.ReturnGameObject(this.gameObject);
		
		var isRegisterSucceed = false;
		
		if(!isReturnSucceed){
			isRegisterSucceed = PrefabPoolManager.Instance.Register(this.gameObject,preloadAmount,true,false,5,true,5,5,5);
		}
		
		if(!isReturnSucceed && !isRegisterSucceed){
			Destroy(this.gameObject);
		}else{
			this.gameObject.transform.parent = PrefabPoolManager.Instance.Pool.transform;
			// Removing this component keeps it from running again when the pooled object is
			// reused.
			Destroy(this);
			if(isRegisterSucceed){
				this.gameObject.SetActive(false);
			}
		}
	}
}
