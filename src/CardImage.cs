/*
 * Keeps a list of card entries in an editor-created asset. Each entry takes its rank, suit and
 * score from a sprite whose name is the lowercase suit plus a rank.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SO_CardImage", menuName = "创建静态数据(ScriptableObject)/创建SO_CardImage")]
public class SO_CardImage : ScriptableObject
{
    public List<CardImage> images = new List<CardImage>();
}

[System.Serializable]
public class CardImage
{
    public int value;
    public CardColor color;
    public string name;
    public Sprite img;
    public bool isAce;
    public CardImage(Sprite img,string color) 
    {
        // For example, a sprite named "<suit>7" gives head "7" and value 7, "<suit>K" gives 10,
        // and "<suit>A" gives 11 with isAce set.
        string head = img.name.Replace(color.ToLower(),"");
        int num = 0;
        if (int.TryParse(head,out num) )
        {
            value = num;
        }
        else
        {
            isAce = head.Equals("A");
            value = isAce ? 11 : 10;
        }
        // Enum.Parse is case-sensitive and throws when color matches no CardColor member.
        this.color = (CardColor)System.Enum.Parse(typeof(CardColor), color);
        this.img = img;
        this.name = head;
    }
}
