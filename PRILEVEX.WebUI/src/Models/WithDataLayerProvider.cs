namespace PRILEVEX.WebUI.Models
{
    /// <summary>
    /// A model that reads and writes through the data layer provider it is given.
    /// </summary>
    public class WithDataLayerProvider<T>
    {
        public T Provider { get; set; }
    }
}
