// A group of rocks; only constructed by the exporters.
public class GroupStone
{
}
