// Stand-in for MvvmCross (not served by NuGet here): the text serializer contract.
namespace MvvmCross.Base;

public interface IMvxTextSerializer
{
    T DeserializeObject<T>(string inputText);

    string SerializeObject(object toSerialise);

    object DeserializeObject(Type type, string inputText);
}
