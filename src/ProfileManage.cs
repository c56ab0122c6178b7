/*
 * Creates a new named profile as the current Player, carrying over the existing save's assessment
 * profiles when a save is present.
 */
using UnityEngine;
using TMPro;

public class ProfileManage : MonoBehaviour
{
    [SerializeField]
    private TMP_InputField name_Input;

    public void CreateProfile()
    {
        PlayerData playerData = new PlayerData();
        playerData.Name = name_Input.text;

        if (SaveSystem.SaveExists())
        {
            new Player(SaveSystem.LoadData(), playerData);
        }
        else
        {
            new Player(playerData);
        }
    }
}
