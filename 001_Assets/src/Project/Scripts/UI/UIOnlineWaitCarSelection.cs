/*
 * A plain field-only record describing one online race participant, including whether it is a
 * robot and which car it uses.
 */
using UnityEngine;
using System.Xml.Serialization;
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

public class OnlinePlayerInfo 
{
    public uint char_id;  
    public string Name;  
    public bool isRobot;
	public EGameCarNetType activeNet;
    public uint beControledID;
	public uint carScore;
	public uint carID;
	public byte pictureId;
	
}
