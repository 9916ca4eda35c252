namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    /// <summary>
    /// The plugin's settings. Validate checks every string property declared here.
    /// </summary>
    internal interface ISettingsService
    {
        string Login { get; }

        string Password { get; }

        string JurPersonId { get; }

        string RestaurantId { get; }

        bool IsChain { get; }

        string Server { get; }

        string GeneratorId { get; }
    }
}
