/*
 * Fades in the attached UI Image, then waits four seconds and loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class BackPanel : MonoBehaviour 
{
 
Color color;

void Start ()
{
color = this.gameObject.GetComponent<Image>().color;
StartCoroutine(SlowUpdate());
}

IEnumerator SlowUpdate () 
{
 // Alpha rises 0.01 every 0.04 s, so a fade from 0 takes about 100 steps, roughly four seconds.
 while (color.a < 0.99f)
  {
   color.a += 0.01f;
   this.gameObject.GetComponent<Image>().color = color;
   
   yield return new WaitForSeconds(0.04f);
  }
  
StartCoroutine(Rate());

}

IEnumerator Rate () 
{
 yield return new WaitForSeconds(4f);
 SceneManager.LoadScene("Menu");
}

}
