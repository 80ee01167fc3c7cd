// The scene table: scenes are not files here. Each scene name maps to the root objects that scene
// needs, in the view format of the engine stand-in (one object a line, indented by level, then the
// scripts and controls on it): the object with the scene's script and the named controls that its
// scripts find by name.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    static readonly Dictionary<string, string> table = new Dictionary<string, string>
    {
        { "track_init", @"
InitScene: InitScene
NativeHelper: NativeHelper
backImg: AutoSprite
PushMe: SpriteText
" },
        { "track_eula", @"
EULAScene: EULAScene
_text: SpriteText
" },
        // The menu scene: its script (the phone sends OnRegistPush to "MenuScene"), the sign-in
        // manager, the menu navigator and the bar of comp_cyletixBtn (sign-in, friends, sound).
        { "track_menu", @"
MenuScene: MenuScene
NXMPManager: NXMPLoginRegs
MENUScript: MENUScript
comp_cyletix
  _Script: comp_cyletixBtn
  display_bg: AutoSprite
  comp_cyletixBtn: UIStateToggleBtn methodToInvoke=clickCyletixBtn
  comp_friendBtn: UIStateToggleBtn methodToInvoke=clickFriendBtn
  comp_optionBtn: UIStateToggleBtn methodToInvoke=clickOptionBtn
  comp_infoBtn: UIButton methodToInvoke=clickInfoBtn
  touch_point: UIButton methodToInvoke=buttonDidRelease
" },
    };

    public static bool Build(string scene)
    {
        string view;
        if (!table.TryGetValue(scene, out view)) return false;
        View.Spawn(view);
        return true;
    }
}
