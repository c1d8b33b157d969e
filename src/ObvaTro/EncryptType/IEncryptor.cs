/*
 * Generic contract to read the held value as T and replace it.
 */
namespace ObvaTro.EncryptType
{
    public interface IEncryptor<T>
    {
        T ToSystemType();
        void SetValue(T value);
    }
}
