/*
 * Holds the weapon models attached to the player's right hand and maps weapon ids to them. Start
 * finds the hand bone, parents and poses every gun from its WeaponController record, hides them
 * all, and one second later shows the player's current gun. Lookups by id go through
 * WeaponController's Index, so Guns and Bullets must be ordered by that index and Id must run
 * parallel to Guns. PlayGame toggles pause on and off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public List<Transform> ZombelPos= new List<Transform>();

    public GameObject[] Guns;
    public GameObject[] Bullets;
    public int[] Id;
    public Transform BulletPos1;
    public Transform BulletPos2;
    public Transform BulletPos3;
    public Transform BulletPos4;
    public GameObject Light1;
    public GameObject Light2;
    public GameObject Light3;
    public GameObject Light4;
    public Transform PlayRightHand;
    public Image PlayGameImage;
    public GameObject PlayeGame;
    public Sprite PlayGameImage1;
    public Sprite PlayGameImage2;
    public bool StopGame;
    private void Awake()
    {
        // Set in Awake so that other scripts' Start methods can already use Instance.
        Instance = this;
    }

    private void Start()
    {
        // The hand bone is reached by a fixed chain of child names under Player, so renaming any
        // bone in the chain breaks the lookup.
        PlayRightHand = transform.Find("Player").Find("Hips_jnt").Find("Spine_jnt")
            .Find("Spine_jnt 1").Find("Chest_jnt").Find("Shoulder_Right_jnt")
            .Find("Arm_Right_jnt").Find("Forearm_Right_jnt").Find("").Find("Hand_Right_jnt");
        // The Invoke fires after the loop below has hidden every gun, so only the current gun ends
        // up visible.
        Invoke("SetGunActive", 1);
        
        foreach (Transform pos in ItemMapController.instance.MapItems)
        {
            ZombelPos.Add(pos);
        }
        for (int i = 0; i < Guns.Length; ++i)
        {
            Guns[i].transform.parent = PlayRightHand;
            // Id[i] must be the weapon id for Guns[i]; otherwise the gun is posed with another
            // weapon's offsets.
            SetGunPos(Id[i], Guns[i]);
            Guns[i].SetActive(false);
        }
    }

    void SetGunActive()
    {
        ShowGun(Player.instance.id);
    }

    public void SetHandGunPos()
    {
        int i = 0;
        if (i <= 4)
        {
            foreach (GameObject gun in Guns)
            {
                gun.transform.parent = PlayRightHand;
                SetGunPos(Id[i], gun);
                i++;
            }
        }

        // After every gun is re-posed, Guns[0] gets a fixed offset that replaces the one from its
        // record.
        Guns[0].transform.localPosition = new Vector3(0.038f, 0.011f, 0.031f);
    }

    public Transform GetGun(int id)
    {
        var obj = WeaponController.Instance.GetObjectInfoById(id);
        return Guns[obj.Index].transform;
    }

    public Transform GetBullet(int id)
    {
        var obj = WeaponController.Instance.GetObjectInfoById(id);
        return Bullets[obj.Index].transform;
    }

    public void SetGunPos(int id, GameObject gun)
    {
        var obj = WeaponController.Instance.GetObjectInfoById(id);
        gun.transform.localPosition = new Vector3(obj.Gpos1, obj.Gpos2, obj.Gpos3);
        gun.transform.localEulerAngles = new Vector3(obj.Grot1, obj.Grot2, obj.Grot3);
    }

    public void ShowGun(int id)
    {
        // Id 0 is skipped without any lookup.
        if (id != 0)
        {
            WeaponController.Weapons obj = WeaponController.Instance.GetObjectInfoById(id);
            Guns[obj.Index].SetActive(true);
        }
    }

    public void HideGun(int id)
    {
        if (id !=0)
        {
            WeaponController.Weapons obj = WeaponController.Instance.GetObjectInfoById(id);
            Guns[obj.Index].SetActive(false);
        }
    }

    public void HideAllGuns()
    {
        foreach (GameObject gun in Guns)
        {
            gun.SetActive(false);
        }
    }

    public void PlayGame()
    {
        // The first call pauses the game: time scale 0 freezes deltaTime-driven updates, the music
        // source stops and the UI is hidden. The next call reverses each of these steps.
        if (!StopGame)
        {
            PlayeGame.SetActive(true);
            PlayGameImage.sprite = PlayGameImage2;
            StopGame = true;
            transform.GetComponent<AudioSource>().Stop();
            Dead.Instance.HideUi();
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            PlayeGame.SetActive(false);
            PlayGameImage.sprite = PlayGameImage1;
            transform.GetComponent<AudioSource>().Play();
            Dead.Instance.ShowUi();
            // After ShowUi, ControllerUI[17] is set from the player's StartAiMBotCool flag.
            SetUpController.instance.ControllerUI[17].SetActive(Player.instance.StartAiMBotCool);
            StopGame = false;
        }
    }
}
