// Plain data for one rock of a rock wave.
public class StoneObject
{
    public float x;
    public int percentDrop;
    public bool isDrop;
    public int point;
    public int type;
    public float hp;
    public float speed;
    public float delayTime;
}
