/// <summary>
/// Plain holder of enemy settings that mirrors Enemy's fields. SetInfo copies its arguments one to
/// one and always sets dropBonus to true, so the drop chance alone decides whether a bonus appears.
/// </summary>
public class EnemyObject
{
    public int hp;
    public bool dropBonus;
    public int percentBonus;
    public int pointForDie;
    public bool boss;
    public float speedBullet;
    public float delayStartFire;
    public bool isFire;
    public bool isLoop;
    public float timeLoop;
    public int typeEnemy;

    public void SetInfo(int hp, int percentDrop, int point, float delayFireStart, float speedBullet, bool isFire, bool isLoop, float timeLoop, int type)
    {
        this.hp = hp;
        dropBonus = true;
        percentBonus = percentDrop;
        this.pointForDie = point;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        this.delayStartFire = delayFireStart;
        typeEnemy = type;
    }
}
