/*
 * Reads the device's contact data rows on a background task and merges them into one DeviceContact
 * per contact id. GetContacts asks the contacts provider for name and organization rows, plus
 * phone and/or email rows picked by the filter, and hands each row to AssignValuesToContact. The
 * merged contacts are then either kept as they are or flattened into one entry per email and per
 * distinct phone. Both paths drop contacts that match the blacklist and give each entry an
 * accent-stripped sort key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Android.Views.Autofill;
using Android.Icu.Util;
using Xamarin.Essentials;
using RenvaRex.Core.Services;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;

namespace RenvaRex.Droid.Utilities
{
    /// <summary>
    /// Implements IDeviceContactsService over the Android contacts provider. It needs a Log, which
    /// GetCountryIsoCode uses when it falls back to the locale.
    /// </summary>
    public class PlatformDeviceContactsService : IDeviceContactsService
    {
        private const string WhereClause = "contact_id = ?";
        /// <summary>
        /// Used both in the query projection and to find the contact id column in the cursor, so
        /// the two always agree.
        /// </summary>
        private const string ContactIdColumnName = "contact_id";

        public ILog Log { get; }

        public PlatformDeviceContactsService(ILog log)
        {
            Log = log;
        }

        /// <summary>
        /// The work runs on the thread pool, and its result or exception is passed back through a
        /// TaskCompletionSource. Callers get the task at once and await it.
        /// </summary>
        public Task<IList<DeviceContact>> GetContacts(DeviceContactType filter, IEnumerable<string> emailOrPhoneBlackListList = null, bool flatten = false)
        {
            var tcs = new TaskCompletionSource<IList<DeviceContact>>();
            Task.Run(() =>
            {
                try
                {
                    IList<DeviceContact> deviceContacts = new List<DeviceContact>();

                    // The filter becomes a list of mimetype values, one per data kind that should
                    // be read.
                    var selectionArg = GetSelectionArguments(filter);
                    var simIso = GetCountryIsoCode();
                    // Builds one "?" per mimetype. For example, a Phone-only filter gives three
                    // arguments (organization, name, phone) and so "mimetype in (?,?,?)".
                    var placeholders = string.Join(",", selectionArg.Select(x => "?"));

                    string selection = $"mimetype in ({placeholders})";

                    // Rows come back ordered by the provider's sort key.
                    string sortOrder = "sort_key";

                    using (var cursor = global::Android.App.Application.Context.ContentResolver.Query(
                        ContactsContract.Data.ContentUri,
                        Projection,
                        selection,
                        selectionArg,
                        sortOrder))
                    {
                        // On SDK levels below 21, a null cursor is treated as an empty contact
                        // list.
                        if (cursor is null && (int)Build.VERSION.SdkInt < 21)
                        {
                            tcs.SetResult(deviceContacts);
                            return;
                        }

                        // The given name, family name, normalized number and phone number
                        // constants name the same generic data columns as the Data1 to Data4
                        // entries in Projection, so they resolve against this cursor.
                        var mimeIndex = cursor.GetColumnIndex(ContactsContract.Data.InterfaceConsts.Mimetype);
                        var contactIdIndex = cursor.GetColumnIndex(ContactIdColumnName);
                        var data1Index = cursor.GetColumnIndex(ContactsContract.Data.InterfaceConsts.Data1);
                        var displayNameIndex = cursor.GetColumnIndex(ContactsContract.Data.InterfaceConsts.DisplayName);
                        var familyNameIndex = cursor.GetColumnIndex(ContactsContract.CommonDataKinds.StructuredName.FamilyName);
                        var givenNameIndex = cursor.GetColumnIndex(ContactsContract.CommonDataKinds.StructuredName.GivenName);
                        var normalizedPhoneNumberIndex = cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.NormalizedNumber);
                        var phoneNumberIndex = cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.Number);

                        // Each contact appears once per data row, so this map gathers all rows
                        // that share a contact id into one object.
                        var currentContactsById = new Dictionary<string, DeviceContact>();

                        // For example, a contact with a name row, two phone rows and one email row
                        // yields four iterations but only one DeviceContact.
                        while (cursor?.MoveToNext() == true)
                        {
                            var contactId = cursor.GetString(contactIdIndex);

                            //Create current contact object
                            if (!currentContactsById.TryGetValue(contactId, out var currentContact))
                            {
                                // SharedId starts out equal to Id. The flattened entries later get
                                // suffixed Ids but keep this shared contact id.
                                currentContact = new DeviceContact
                                {
                                    Id = contactId,
                                    SharedId = contactId,
                                };

                                currentContactsById[contactId] = currentContact;
                            }

                            AssignValuesToContact(cursor, mimeIndex, data1Index, familyNameIndex, givenNameIndex, normalizedPhoneNumberIndex, phoneNumberIndex, simIso, currentContact);
                        }
                        cursor.Close();

                        // Both branches apply the blacklist, and only the non-flattened branch
                        // returns one entry per contact.
                        deviceContacts = flatten ? FlattenContacts(currentContactsById, emailOrPhoneBlackListList) : CreateContactListFromDictionary(currentContactsById, emailOrPhoneBlackListList);

                        tcs.SetResult(deviceContacts);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside the worker faults the returned task instead of going
                    // unobserved on the pool thread.
                    tcs.SetException(ex);
                }
            });


            return tcs.Task;
        }

        /// <summary>
        /// Supplies the default region for E.164 formatting of numbers that the provider has not
        /// normalized.
        /// </summary>
        private string GetCountryIsoCode()
        {
            var iso = string.Empty;
            // The SIM country code is upper-cased with the invariant culture, so "us" becomes
            // "US".
            iso = (global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.TelephonyService) as TelephonyManager).SimCountryIso?.ToUpper(CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(iso))
            {
                // When no SIM country is available, the default locale's country is used instead,
                // and the fallback is logged.
                iso = Java.Util.Locale.Default.Country;
                Log.Error($"defaulting to {iso}");
            }
            return iso;
        }

        /// <summary>
        /// Name and organization rows are always requested, since names and sort keys depend on
        /// them. Phone and email rows are added only when their flag is set, so Email|Phone yields
        /// four mimetypes.
        /// </summary>
        private string[] GetSelectionArguments(DeviceContactType filter)
        {
            var includesEmail = filter.HasFlag(DeviceContactType.Email);
            var includesPhones = filter.HasFlag(DeviceContactType.Phone);

            //organization and name must always be included
            var args = new List<string>
            {
              ContactsContract.CommonDataKinds.Organization.ContentItemType,
              ContactsContract.CommonDataKinds.StructuredName.ContentItemType
            };

            if (includesPhones)
            {
                args.Add(ContactsContract.CommonDataKinds.Phone.ContentItemType);
            }

            if (includesEmail)
            {
                args.Add(ContactsContract.CommonDataKinds.Email.ContentItemType);
            }

            return args.ToArray();
        }

        /// <summary>
        /// Fills one field of the contact from the current row, choosing the field by the row's
        /// mimetype.
        /// </summary>
        private void AssignValuesToContact(ICursor cursor, int mimeTypeIndex, int data1Index, int familyNameIndex, int givenNameIndex, int normalizedPhoneNumberIndex, int phoneNumberIndex, string simCountryIsoCode, DeviceContact deviceContact)
        {
            // For email rows, Data1 is the address. For organization rows, it is the company name.
            var value = cursor.GetString(data1Index);
            var mimeType = cursor.GetString(mimeTypeIndex);

            switch (mimeType)
            {
                case ContactsContract.CommonDataKinds.Email.ContentItemType:
                    deviceContact.Emails.Add(value);
                    break;
                case ContactsContract.CommonDataKinds.Phone.ContentItemType:
                    var number = cursor.GetString(phoneNumberIndex);
                    // The provider's normalized number is used when present. Otherwise the number
                    // is normalized locally against the SIM or locale country.
                    var normalized = cursor.GetString(normalizedPhoneNumberIndex) ?? NormalizePhoneNumber(number, simCountryIsoCode);
                    var phone = new PhoneNumber(number, normalized);
                    deviceContact.Phones.Add(phone);
                    break;
                case ContactsContract.CommonDataKinds.Organization.ContentItemType:
                    // If a contact has several organization or name rows, the last row read
                    // overwrites the earlier ones.
                    deviceContact.Organization = value;
                    break;
                case ContactsContract.CommonDataKinds.StructuredName.ContentItemType:
                    deviceContact.FirstName = cursor.GetString(givenNameIndex);
                    deviceContact.LastName = cursor.GetString(familyNameIndex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Below SDK 21, the raw number is returned unchanged. Otherwise FormatNumberToE164 is
        /// used, which can yield null for a number it cannot parse.
        /// </summary>
        private string NormalizePhoneNumber(string number, string defaultCountryIsoCode)
        {
            if ((int)Build.VERSION.SdkInt < 21)
            {
                return number;
            }

            return PhoneNumberUtils.FormatNumberToE164(number, defaultCountryIsoCode);
        }

        /// <summary>
        /// The sort field is set inside the lazy Select, so it is computed when ToList enumerates.
        /// That happens before the blacklist test runs on the same item.
        /// </summary>
        private List<DeviceContact> CreateContactListFromDictionary(Dictionary<string, DeviceContact> contactsById, IEnumerable<string> emailOrPhoneBlackListList)
        {
            return contactsById.Select(x => {
                x.Value.SortField = GetSortField(x.Value);
                return x.Value;
            }).Where(x => !IsDeviceContactBlacklisted(x, emailOrPhoneBlackListList)).ToList();
        }

        /// <summary>
        /// Each contact becomes one entry per email followed by one entry per distinct phone. A
        /// contact with neither produces no entries, and Organization is not copied to the entries.
        /// </summary>
        private IList<DeviceContact> FlattenContacts(Dictionary<string, DeviceContact> contactsById, IEnumerable<string> emailOrPhoneBlackListList)
        {
            return contactsById.Select(x => x.Value)
                .Where(x => !IsDeviceContactBlacklisted(x, emailOrPhoneBlackListList))
                .Aggregate(new List<DeviceContact>(), (acc, contact) =>
                {
                    // The counter is pre-incremented, so suffixes start at 2. For contact "17"
                    // with one email and two phones, the Ids are "17-2" for the email, then "17-3"
                    // and "17-4" for the phones.
                    var index = 1;
                    var mappedEmails = contact.Emails.Select(email => new DeviceContact
                    {
                        Id = $"{contact.Id}-{++index}",
                        SharedId = contact.Id,
                        FirstName = contact.FirstName,
                        LastName = contact.LastName,
                        Emails = new List<string>() { email },
                        SortField = contact.SortField = GetSortField(contact),
                    });

                    // Phones are ordered by Number descending before Distinct, which relies on
                    // PhoneNumber's equality to drop repeats.
                    var mappedPhones = contact.Phones.OrderByDescending(x => x.Number).Distinct().Select(phone => new DeviceContact
                    {
                        Id = $"{contact.Id}-{++index}",
                        SharedId = contact.Id,
                        FirstName = contact.FirstName,
                        LastName = contact.LastName,
                        Phones = new List<PhoneNumber>() { phone },
                        SortField = contact.SortField = GetSortField(contact),
                    });

                    // The lazy Selects run here, emails before phones, which fixes the order in
                    // which the shared counter hands out suffixes.
                    acc.AddRange(mappedEmails.Concat(mappedPhones));

                    return acc;
                });
        }

        /// <summary>
        /// Lists the columns the query returns. Data1 to Data4 hold the type-specific values that
        /// are read through their named aliases.
        /// </summary>
        private static readonly string[] Projection =
        {
          ContactIdColumnName,
          ContactsContract.Data.InterfaceConsts.Mimetype,
          ContactsContract.Data.InterfaceConsts.DisplayName,
          ContactsContract.Data.InterfaceConsts.Data1,
          ContactsContract.Data.InterfaceConsts.Data2,
          ContactsContract.Data.InterfaceConsts.Data3,
          ContactsContract.Data.InterfaceConsts.Data4
        };

        /// <summary>
        /// A null list matches nothing. Otherwise a contact is excluded if any email equals a list
        /// entry ignoring case, or any phone number equals one once leading and trailing '+' are
        /// trimmed, so "+15551234" matches "15551234".
        /// </summary>
        private bool IsDeviceContactBlacklisted(DeviceContact contact, IEnumerable<string> emailOrPhoneBlackListList = null)
        {
            if (emailOrPhoneBlackListList != null)
            {
                foreach (var phoneOrEmail in emailOrPhoneBlackListList)
                {
                    if (contact.Emails?.Any(e => string.Compare(e, phoneOrEmail, true) == 0) == true)
                        return true;

                    if (contact.Phones?.Any(e => e.Number?.Trim('+') == phoneOrEmail?.Trim('+')) == true)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The sort key is the trimmed full name with its diacritics removed.
        /// </summary>
        private string GetSortField(DeviceContact deviceContact)
        {
            return Normalize(deviceContact.FullName.Trim());
        }

        private string Normalize(string text)
        {
            // Separate decomposed characters, like accented characters converted to base character plus combining diaresis, accent, etc.
            // For instance á is converted in a@ where @ are combination chars with code larger than 0xff
            string normalized = text.Normalize(NormalizationForm.FormD);
            // For example, "Élodie" decomposes to "E" plus a combining acute accent. The accent is
            // dropped as a non-spacing mark, so the result is "Elodie".
            var stringBuilder = new System.Text.StringBuilder();

            foreach (char character in normalized)
            {
                // Then filter only non combining chars, so @ are removed  
                if (CharUnicodeInfo.GetUnicodeCategory(character) != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(character);
                }
            }

            // Back to complete form, so a@ is converted back to á
            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
