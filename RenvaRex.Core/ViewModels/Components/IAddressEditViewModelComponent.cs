/*
 * An address editing component initialized from an IAddress model. It holds settable address
 * lines, zip code, city, country, state and area, with read-only names for the last three. It also
 * has a visibility flag for each field and commands to select a country, state or area.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components;

public interface IAddressEditViewModelComponent
{
    public string? AddressLine1 { get; set; }
    public string? AddressLine2 { get; set; }
    public IdDescriptionWithAbbreviation<long>? Country { get; set; }
    public string? CountryName { get; }
    public IdDescriptionWithAbbreviation<long>? State { get; set; }
    public string? StateName { get; }
    /// <summary>
    /// Area uses IdDescription&lt;long&gt;, a different type from the one used for Country and
    /// State.
    /// </summary>
    public IdDescription<long>? Area { get; set; }
    public string? AreaName { get; }
    public string? ZipCode { get; set; }
    public string? CityName { get; set; }

    public bool ShowCountry { get; set; }
    public bool ShowState { get; set; }
    public bool ShowArea { get; set; }
    public bool ShowCity { get; set; }
    public bool ShowZipCode { get; set; }
    public bool ShowAddressLine1 { get; set; }
    public bool ShowAddressLine2 { get; set; }

    IMvxAsyncCommand CountrySelectCommand { get; }
    IMvxAsyncCommand StateSelectCommand { get; }
    IMvxAsyncCommand AreaSelectCommand { get; }

    void Initialize(IAddress model);
}
