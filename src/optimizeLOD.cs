/*
 * Switches tagged objects on or off by their distance from this object and spreads the work over
 * frames. Each Update advances round-robin indices over the gd, dog and bird arrays iupd steps,
 * activating objects within dist, or dist/1.5 for dogs and birds. With 100 gd objects and iupd 5,
 * each one is rechecked every 20 frames. The arrays are filled once in Awake; a later search would
 * miss the objects switched off, since FindGameObjectsWithTag returns only active ones.
 */
using UnityEngine;

public class optimizeLOD : MonoBehaviour {
	public float dist;
	public int iupd;
	public bool on;
	int x;
	int a,b,c;
	GameObject[] g;
	GameObject[] gd;
	GameObject[] gr;
	GameObject[] gb;
	void Awake(){
		g= GameObject.FindGameObjectsWithTag("gd");
		gd= GameObject.FindGameObjectsWithTag("dog");
		gb= GameObject.FindGameObjectsWithTag("bird");
		Debug.Log(gb.Length);
		Debug.Log(gd.Length);
	}
	void Update(){
		if(on==true)
			for(int xax=0;xax<iupd;xax++){
				x+=1;
				if(x>=g.Length)
					x=0;
				if(g.Length>0)
				{
					if(Vector3.Distance(g[x].transform.position, transform.position)<dist)
						g[x].SetActive(true);
					else
						g[x].SetActive(false);
				}
				a+=1;
				b+=1;
				if(b>=gd.Length)
					b=0;
				if(gd.Length>0 && gd[b]!=null)
				{
					if(Vector3.Distance(gd[b].transform.position, transform.position)<dist/1.5f)
						gd[b].SetActive(true);
					else
						gd[b].SetActive(false);
				}
				c+=1;
				if(c>=gb.Length)
					c=0;
				if(gb.Length>0 && gb[c]!=null){
					if(Vector3.Distance(gb[c].transform.position, transform.position)<dist/1.5f)
						gb[c].SetActive(true);
					else
						gb[c].SetActive(false);
				}
			}
	}
}
