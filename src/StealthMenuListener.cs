/*
 * A buy-stealth popup. Start shows the price, and BtnOnClick serves both buttons, told apart by
 * the object's name. It either spends coins for stealth charges and closes the popup, starts a
 * coin purchase sized to the shortfall, or just closes. Close destroys the popup, unloads unused
 * assets and returns the game to gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class StealthMenuListener : MonoBehaviour {    
    private GameObject stealthPrice;
    private GameObject stealthCounter;

    void Start () {
        stealthCounter = GameObject.FindWithTag("lbl_StealthCounter");
        stealthPrice = GameObject.FindWithTag("lbl_StealthPrice");             
        stealthPrice.GetComponent<Text>().text = Constants.stealthPrice.ToString();        
    }
	
    public void BtnOnClick(){         
        if (name.Equals ("btn_Buy")) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if(UserPrefs.totalCoins >= Constants.stealthPrice) {
                UserPrefs.totalCoins -= Constants.stealthPrice;
                UserPrefs.stealthCounter += Constants.stealthReward;
                // Saved before the label update and close, so the new coin and stealth totals are
                // stored as soon as the purchase succeeds.
                UserPrefs.Save();
                stealthCounter.GetComponent<Text>().text = UserPrefs.stealthCounter.ToString();
                Close();                
            }
            else {
                // Passes only the shortfall, not the full price.
                PurchasePackage (Constants.stealthPrice - UserPrefs.totalCoins);
            }
        } else if (name.Equals ("btn_Cancel")) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            Close();
        }
    }

    private void PurchasePackage(int requiredCoins) {       
        // Picks the smallest coin package that covers the shortfall. For example, needing 3000
        // more coins skips the 2500 package and requests the 8000 one. A shortfall over 40000
        // requests nothing.
        if(requiredCoins <= 2500) {
            SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mountaingoat.coins2500");                        
        }
        else if(requiredCoins <= 8000) {
            SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mountaingoat.coins8000");    
        }
        else if(requiredCoins <= 11000) {            
            SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mountaingoat.coins11000");    
        }
        else if(requiredCoins <= 23500) {
            SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mountaingoat.coins23500");    
        }
        else if(requiredCoins <= 40000) {
            SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mountaingoat.coins40000");    
        }
    }

    private void Close() {
        Destroy (GameObject.FindWithTag("BuyMoreStealth"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.GAMEPLAY);
    }
}
