/// <summary>
/// Save data that pushes its values into the live game after it is read.
/// </summary>
public interface ILoadable
{
    void Load();
}
