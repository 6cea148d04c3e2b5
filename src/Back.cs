using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour {

	//вернутся в главное меню
	public void BackToMainMenu(){

        // The scene name must match a scene added to the build.
        SceneManager.LoadScene("MainMenu");

    }
}
