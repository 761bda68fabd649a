// Stands in for SimpleAI's planning types that src/SimpleAI/Navigation names; nothing uses them.
namespace SimpleAI.Planning
{
    public class Node { }

    public interface IPlanningWorld { }
}
