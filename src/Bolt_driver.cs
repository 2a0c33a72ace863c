/*
 * Each frame, enables this object's Button only while the prop display shows driver1 and the
 * linked prop's pe[0] is not driver2.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bolt_driver : MonoBehaviour {
	public Props_button props;
	public Texture driver1;
	public Texture driver2;
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if(props.PropsXX.texture == driver1&&props.pe[0]!=driver2){

			GetComponent<Button> ().enabled = true;
		}else{
			GetComponent<Button> ().enabled = false;
		}

	}
}
