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
        { "track_loader_to_game", @"
FromLoaderToGame: FromLoaderToGame
" },
        // The race, loaded over the loader scene: its stage first (it starts the race that the
        // HUD reads), the two control panels (A: brake, drift, pause; B: steering too) and the HUD
        // parts, each script on a child beside the controls it finds through its parent.
        { "track_ccao", @"
GameStage: GameStage
gamePanelA
  _script: gamePanelControllerA
  breakBtn: UIButton methodToInvoke=breakBtn
  driftBtn: UIButton methodToInvoke=driftBtn
  pauseBtn: UIButton methodToInvoke=pauseBtn
gamePanelB
  _script: gamePanelControllerB
  turnLBtn: UIButton methodToInvoke=turnLBtn
  turnRBtn: UIButton methodToInvoke=turnRBtn
  breakBtn: UIButton methodToInvoke=breakBtn
  driftBtn: UIButton methodToInvoke=driftBtn
  pauseBtn: UIButton methodToInvoke=pauseBtn
minimap
  _script: comp_minimap
  no: SpriteText
  besttime: SpriteText
  curtime: SpriteText
  lab: SpriteText
speedgun
  _script: comp_speedgun
  ingame_speedgun_text: SpriteText
speedText
  _script: comp_speedText
  speedText: SpriteText
  unit: SpriteText
busterProgress
  _script: comp_busterProgress
  percent: SpriteText
  curtime: SpriteText
  lab: SpriteText
  score: SpriteText
comp_itemSlot: UIInteractivePanel
  _script: comp_itemSlot
  comp_itemSlot_background: UIButton
  comp_slotChanger_Btn: UIButton
  comp_slotChanger_text: SpriteText
  itemImg1: AutoSprite
  itemImg2: AutoSprite
idBalloon
  _script: comp_idBalloon
  my_glove_img: AutoSprite
  id_text: SpriteText
  user_text: SpriteText
  record_text: SpriteText
  win_text: SpriteText
  lose_text: SpriteText
HUDFPS: HUDFPS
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
