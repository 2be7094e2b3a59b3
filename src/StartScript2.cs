/*
 * Plays the intro cutscene on a timer and then loads "Stage1". Rate waits timer seconds and calls
 * Next, which advances num and starts Rate again, so each beat shows text, characters or animator
 * states in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class StartScript2 : MonoBehaviour {
public GameObject[]txt=new GameObject[4];
public GameObject icon;
public GameObject alice;
public GameObject alice1;
public GameObject help;
public GameObject whisper;
public Animator animator;
Color color;
int num=1;
float timer=5;
void Start () {
StartCoroutine(SlowUpdate());
StartCoroutine(Rate());
}
IEnumerator SlowUpdate() {
// Lowers the music volume by 0.05 each second until it reaches 0 after 20 steps.
float unit=1f;
while(unit>0)
{unit=Mathf.Clamp(unit-0.05f,0,1f);
GetComponent<AudioSource>().volume=unit;
yield return new WaitForSeconds(1f);}
}
IEnumerator Rate() {
yield return new WaitForSeconds(timer);
Next();
}
void Next() {
// Beats 2 to 8 fire 5 s apart, at 5 s through 35 s. Setting timer to 2 brings beat 9 at 37 s,
// which turns the camera background red and loads the stage about 2 s later.
num++;
if(num==2){animator.SetBool("one",true);StartCoroutine(Rate());}
else if(num==3){whisper.SetActive(true);animator.SetBool("two",true);StartCoroutine(Rate());}
else if(num==4){txt[0].SetActive(true);StartCoroutine(Rate());}
else if(num==5){GetComponent<AudioSource>().enabled=false;txt[1].SetActive(true);alice.SetActive(true);StartCoroutine(Rate());}
else if(num==6){txt[2].SetActive(true);alice.SetActive(true);alice.transform.position=new Vector3(4,-1.2f,0);StartCoroutine(Rate());}
else if(num==7){txt[3].SetActive(true);StartCoroutine(Rate());}
else if(num==8){alice.SetActive(true);alice.transform.position=new Vector3(0,-1.2f,0);timer=2f;StartCoroutine(Rate());}
else if(num==9){StartCoroutine(ColorChange());alice1.SetActive(true);StartCoroutine(Step());}
}
IEnumerator Step() {
yield return new WaitForSeconds(1f);
StartCoroutine(LoadScene());
}
IEnumerator ColorChange() {
color=Camera.main.backgroundColor;
while(true)
{color.r=Mathf.Clamp(color.r+0.04f,0f,1f);
Camera.main.backgroundColor=color;
yield return new WaitForSeconds(0.04f);}
}
IEnumerator LoadScene() {
yield return new WaitForSeconds(1f);
help.SetActive(true);
SceneManager.LoadScene("Stage1");
}
/// <summary>
/// Skips the rest of the cutscene and loads the stage at once.
/// </summary>
public void Continue () {
help.SetActive(true);
SceneManager.LoadScene("Stage1");
}
}
