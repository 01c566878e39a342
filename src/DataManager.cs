/// <summary>
/// Singleton created when the type first loads. It holds data models in a ten-slot array, and only
/// slot 3, the local media model, is filled, without calling its Init.
/// </summary>
public class DataManager
{
	
	public static readonly DataManager Instance = new DataManager();
    private const int ID_LocalMedia = 3;

    readonly DataModel[] content = new DataModel[10];

    protected DataManager()
    {
        AddDataModels();
    }


    public void AddDataModels()
    {
        content[ID_LocalMedia] = new LocalMediaData();
    }

    public LocalMediaData LocalMedia { get { return content[ID_LocalMedia] as LocalMediaData; } }
}
