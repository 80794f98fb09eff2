/*
 * Runs the player's flashlight. Init restores the charge and switch state from DataManager and
 * shows the second light only at night, and Update drains the charge by elapsed time while the
 * light is on. When the charge runs out, LoadBattery spends one battery to refill it to
 * flashPowerMax, or the light switches off if there is none. SwitchFlash toggles between OpenFlash
 * and CloseFlash.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class FlashLight : MonoBehaviour
{


    public Light2D flashLight;
    public Light2D flashLightP;
    public float flashPower;
    [Header("手电数据")]
    public float flashPowerMax = 30f;
    //手电开关状态
    public bool open;
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    void Init()
    {
        flashPower = DataManager.dm.flashPower;
        open = DataManager.dm.open;//dm的值传过来是存储游戏数据，可用于读取上次游戏的状态
        if (open == true)
        {
            OpenFlash();
        }
        else
        {
            CloseFlash();
        }

        //白天不开灯，传过来的都是打开的，所以要手动肉真
        if (GameManager.gm.isDay == true)
        {
            // The second light's enabled state is set from the day flag on its own, whatever the
            // switch state.
            flashLightP.enabled = false;    
        }
        else
        {
            flashLightP.enabled = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        PowerConsume();
    }

    //持续消耗
    void PowerConsume()
    {
        //开灯才能消费
        if (open == false)
        {
            return;
        }
        // The bar is updated before the subtraction, so flashPower can drop slightly below 0; the
        // else branch handles that on the next frame.
        if (flashPower > 0)
        {
            //同步信息。
            UIManager.SetPowerPrograss(flashPower/ flashPowerMax);
            //持续消耗
            flashPower = flashPower - Time.deltaTime;
        }
        else//电量没有了
        {
            //首先检查有没有电池
            if (LoadBattery())
            {
                //拥有电池，换电池
                return;
            }
            else
            {                
                //没有电池,自动关闭手电
                open = false;
                CloseFlash();
            }



        }
    }

    //开关手电用的
    public void CloseFlash()
    {
        UIManager.ClosePowerPrograss();
        // open is cleared here only when the light was enabled. PowerConsume therefore sets open
        // to false itself before calling this.
        if (flashLight.enabled == true)
        {
            open = false;

            flashLight.enabled = false;
        }
    }
    public void OpenFlash()
    {

        UIManager.ShowPowerPrograss();
        // An empty charge is refilled from a battery first. If there is still no charge, the
        // method returns and the light stays off.
        LoadBattery();//检查是否被清空耐久，
        //还有0是情况，什么也不干
        if (flashPower <= 0)
        {
           
            return;
        }
        if (flashLight.enabled == false)
        {
            open = true;
            flashLight.enabled = true;
        }
    }

    //左右按钮
    public void SwitchFlash()
    {
        AudiaoManager.PlayFlash();
        if (open)
        {
            CloseFlash();
        }
        else
        {
            OpenFlash();
        }
    }
    
    /// <summary>
    /// Uses one battery only when the charge is 0 or below and a battery is held. When the count
    /// reaches 0, item ID 4 is removed from the inventory. Returns true only when a battery was
    /// used.
    /// </summary>
    bool LoadBattery()
    {     
        if (flashPower <= 0)
        {
            //替换电池
            if (DataManager.dm.batteryNum!=0)
            {
                DataManager.dm.batteryNum--;
                if (DataManager.dm.batteryNum == 0)
                {
                    ItemManager.RemoveItem(4);
                }
                flashPower = flashPowerMax;
                return true;
                
            }
           

        }
        return false;
    }



}
