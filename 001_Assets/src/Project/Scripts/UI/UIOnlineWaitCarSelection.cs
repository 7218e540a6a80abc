using UnityEngine;
using System.Xml.Serialization;
using zenvodor.app.scene;
using zenvodor.protocol.c2ss;
using zenvodor.protocol.ss2c;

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
