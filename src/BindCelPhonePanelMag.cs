/*
 * Lets the player enter a mobile number, request a verification code for it and submit that code
 * to bind the number. GetCode checks the number against a pattern and saves it under "mobil"
 * before calling ServerMag.SendingSMS. Bind saves the typed code under "PhoneMessage" before
 * calling BindMobileNumber. Display clears both fields each time the popup opens.
 */
using System.Text.RegularExpressions;
using DG.Tweening;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class BindCelPhonePanelMag : BaseUIForm
{
    private Button CloseBut;
    private InputField Phone;
    private InputField Code;

    private Button GetCode;
    private Button Bind;
    

    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        
        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        Phone = GameTool.GetTheChildComponent<InputField>(gameObject, "Phone");
        Code = GameTool.GetTheChildComponent<InputField>(gameObject, "Code");
        GetCode = GameTool.GetTheChildComponent<Button>(gameObject, "GetCode");
        Bind = GameTool.GetTheChildComponent<Button>(gameObject, "Bind");
        
        
        CloseBut.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("BindCellPhonePanel");
        });
        
        
        GetCode.onClick.AddListener(() =>
        {
            var PhoneStr = Phone.text;
            // Accepts exactly eleven digits: one of the listed three-digit prefixes followed by
            // eight more. Anything else, including empty input, shows tip 70079 and sends nothing.
            var regex = new Regex("^(13[0-9]|14[5|7]|15[0|1|2|3|5|6|7|8|9]|18[0|1|2|3|5|6|7|8|9])\\d{8}$");
            bool isMatch = regex.IsMatch(PhoneStr);
            if (isMatch)
            {
                UserFileData.GetInstance().SetStringForKey("mobil",PhoneStr);
                ServerMag.Instance.SendingSMS();
            }
            else
            {
                Messenger.Broadcast("OpenTipsPanel","70079");
            }


        });
        
        Bind.onClick.AddListener(() =>
        {
            // The code is saved and sent as typed, with no format check here.
            UserFileData.GetInstance().SetStringForKey("PhoneMessage",Code.text);
            ServerMag.Instance.BindMobileNumber();
        });

        

        
    }


    public override void Display()
    {
        base.Display();
        Code.text = "";
        Phone.text = "";
    }
    
    

    void Start () {
	
    }
	
    void Update () {
	}
}
