using UnityEngine;

/// <summary>
/// Plays a wobble sound from animation events, but only while the menu is on the shop.
/// </summary>
public class ShopAnimator : MonoBehaviour
{
    MenuUIManager menuUi;
    public MenuManager menuMan;
    // Start is called before the first frame update
    void Start()
    {
        menuUi = GameObject.FindGameObjectWithTag("UI").GetComponent<MenuUIManager>();
    }

    public void Wobble() {
        if (menuMan.AtShop) {
            menuUi.WobbleSound();
        }
    }
}
