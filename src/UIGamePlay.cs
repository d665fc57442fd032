/*
 * Holds the sprites and objects used by the gameplay UI and exposes them through a static instance
 * assigned in Awake; the constructor, Start and Update contain no code.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGamePlay : MonoBehaviour {

    public static UIGamePlay instance;

    public Sprite clock1;
    public Sprite clock1_empty;
    public Sprite clock1_full;

    public Sprite clock2;
    public Sprite clock2_empty;
    public Sprite clock2_full;

    public Sprite clock3;
    public Sprite clock3_empty;
    public Sprite clock3_full;

    public Sprite order_done;
    public GameObject food_cupcake;
    public GameObject food_candy;
    public GameObject coin_bonus;
    public GameObject gem_bonus_decorate;

    public Sprite iconBoostIce;
    public Sprite iconBoostLollipop;

    
	public UIGamePlay()
	{
		
	}

    void Awake()
    {
        // Overwritten on every Awake, so the most recently awakened object is the one that
        // instance refers to.
        instance = this;
    }

    void Start()
    {
        
    }


    void Update()
    {
       
    }
}
