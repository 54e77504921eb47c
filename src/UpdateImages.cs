/*
 * Sets each button's sprite from a block of `img` chosen by `Listselectinmag`; with 4 buttons and
 * level 2, the buttons take `img[8]` to `img[11]`.
 */
using UnityEngine.UI;
using UnityEngine;

public class UpdateImages : MonoBehaviour
{

    public Sprite[] img;
    public Image[] buttons;
    public int level;
    public void Start()
    {
        level = MenuManager.Instance.Listselectinmag;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].sprite = img[i + level * buttons.Length];
        }

    }
    void Update()
    {

    }


}
