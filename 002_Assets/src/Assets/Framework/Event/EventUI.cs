public class EventUI
{
    public uint EVENT_UI_SHOW_UI = 0; //show something ui
    public uint EVENT_UI_HIDE_UI = 1; //close something ui

    public uint EVENT_UI_COULD_TOUCH = 2; //could touch something ui
    public uint EVENT_UI_COULD_NOT_TOUCH = 3; //could not touch something ui

    public uint EVENT_UI_ALL_COULD_TOUCH = 4; //all ui could touch
    public uint EVENT_UI_ALL_COULD_NOT_TOUCH = 5; //all ui could not touch

    public uint EVENT_UI_DESTROY_ALL_UI = 6; //destroy all ui logic data

    //load state
    public uint EVENT_UI_LOADING_LOAD_STATE_CHANGE = 7;

    //load progress
    public uint EVENT_UI_LOADING_LOAD_PROGRESS_CHANGE = 8;

    //show loading block
    public uint EVENT_UI_SHOW_LOADING_BLOCK = 9;

    //hide loading block
    public uint EVENT_UI_HIDE_LOADING_BLOCK = 10;

    //show loading game state change
    public uint EVENT_UI_SHOW_LOADING_GAMESTATE_CHANGE = 11;

    public uint EVENT_UI_SHOW_UITIP = 13;  //show UITip
    public uint EVENT_UI_HIDE_UITIP_BY_TAG = 14; //hide UITip by tag.
    public uint EVENT_UI_SHOW_UITIPTEXT = 15; //show UITip 文字
    public uint EVENT_UI_HIDE_UITIPTEXT = 16; //hide UITip 文字
    public uint EVENT_UI_SHOW_UITIPTEXTPOS = 17; //show UITip 文字 使用位置信息

    //show loading game 
    public uint EVENT_UI_SHOW_LOADING_GAME = 20;

    //hide loading game 
    public uint EVENT_UI_HIDE_LOADING_GAME = 21;

    //click button
    public uint EVENT_UI_CLICK_BUTTON = 22;

    //show loading transparent
    public uint EVENT_UI_SHOW_LOADING_TRANSPARENT = 23;

    //hide loading transparent
    public uint EVENT_UI_HIDE_LOADING_TRANSPARENT = 24;

    //message box close, force continue
    public uint EVENT_UI_SHOW_GAME_PRE_CONTINUE = 32u;

    public uint EVENT_UI_TYPEWRITER_FINISH = 80u;  //打字机结束事件

    public uint EVENT_UI_ENABLE_UI_EVENT = 81u; // enable some ui's event 
    public uint EVENT_UI_DISABLE_UI_EVENT = 82u; // disable some ui's event 

    //场景相关的事件
    public uint EVENT_UI_SHOW_UI_SCENE = 153; //显示某个对应3dscene关联的UI

    public uint EVENT_UI_SHOW_UILoginAccount_Page = 256;
    public uint EVENT_UI_SHOW_UIWebView = 257;
}
