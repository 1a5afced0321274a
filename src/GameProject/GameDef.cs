/*
 * Defines string constants that name the start, setting, help, game and tips panels; GameDef
 * derives from MonoBehaviour but holds nothing except these constants.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameProject
{
    public class GameDef : MonoBehaviour
    {
        public const string START_FROMS = "StartPanel";
        public const string SETTING_FROMS = "SettingPanel";
        public const string HELP_FROMS = "HelpPanel";
        public const string Game_FROMS = "GamePanel";
        public const string Tips_FROMS = "TipsPanel";
    }
}
