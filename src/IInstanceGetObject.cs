/// <summary>
/// Returns an instance of T through a parameterless Get.
/// </summary>
public interface IInstanceGetObject<T> {
    T Get();
}
