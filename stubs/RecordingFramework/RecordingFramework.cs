// Stand-in for the recording framework that loads the CIS MIR plug-in (CISLabResultsIO) and hands
// it its services, and for that framework's animal REST service. The framework is a host program
// of its own and is not rebuilt: here are only the types and members the plug-in uses, a service
// manager that hands out the services it is given, and an animal service that keeps in memory the
// animals it is asked to create. T._ gives the text back as it is: the host's translations are not
// here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

public static class T
{
    public static string _(string text)
    {
        return text;
    }
}

public interface ISettingsManager { }
public interface INavigationManager { }
public interface IDialogBox { }
public interface IProgressManager { }

public interface IServiceManager
{
    TService Retrieve<TService>();
}

/// <summary>The host's part: hands a plug-in the services it was given.</summary>
public class ServiceManager : IServiceManager
{
    private readonly List<object> iServices;

    public ServiceManager(params object[] services)
    {
        iServices = services.ToList();
    }

    public TService Retrieve<TService>()
    {
        return iServices.OfType<TService>().FirstOrDefault();
    }
}

public abstract class RecordingIOBase
{
    public virtual void Initialize(ISettingsManager settingsman, INavigationManager navman, IDialogBox dialog, IServiceManager svcman, IProgressManager progress)
    {
    }
}

public class RecordingFileImorterOptions { }

public class Session { }

public interface ILorbevioData { }

public interface IRecordingFileImporter
{
    bool UsesOptionsForm { get; }
    string ToolName { get; }
    string FileFilter { get; }
    int OpenFile(string path, Session session, List<ILorbevioData> list);
    void SetOptions(RecordingFileImorterOptions options);
    RecordingFileImorterOptions ShowOptionsDialog(Form owner);
}

public class MilkAnimal : ILorbevioData
{
    public string NationalNumber { get; set; }
    public string AVGAnimId { get; set; }
    public int CodStorico { get; set; }
}

public class MilkAnimalsQuery
{
    public int CodStorico { get; set; }
    public string AVGAnimId { get; set; }
}

public class MilkAnimalSaveModel
{
    public string ANIMID { get; set; }
    public string AVGAnimId { get; set; }
    public int CODSTORICO { get; set; }
    public bool MASCHIO { get; set; }
    public DateTime DATANASC { get; set; }
}

public class MilkAnimalList
{
    public IEnumerable<MilkAnimal> Items { get; set; }
}

public interface IAnimalRestService
{
    Task<MilkAnimalList> List(MilkAnimalsQuery query);
    Task<MilkAnimal> Create(MilkAnimalSaveModel animal);
}

/// <summary>The animal service: keeps the animals it creates and finds them again.</summary>
public class AnimalRestService : IAnimalRestService
{
    public List<MilkAnimal> Animals { get; } = new List<MilkAnimal>();

    public Task<MilkAnimalList> List(MilkAnimalsQuery query)
    {
        return Task.FromResult(new MilkAnimalList
        {
            Items = Animals.Where(a => a.AVGAnimId == query.AVGAnimId && a.CodStorico == query.CodStorico).ToList()
        });
    }

    public Task<MilkAnimal> Create(MilkAnimalSaveModel animal)
    {
        MilkAnimal created = new MilkAnimal { NationalNumber = animal.ANIMID, AVGAnimId = animal.AVGAnimId, CodStorico = animal.CODSTORICO };
        Animals.Add(created);
        return Task.FromResult(created);
    }
}
