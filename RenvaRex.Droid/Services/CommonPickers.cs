/*
 * Shows native Android pickers for dates, times, enum options and measured values, each returning
 * a Task that completes when the user chooses. Date and time pickers hand a TaskCompletionSource
 * to a listener object, which fills it on selection. The dialog's cancel handler fills it with
 * null, so whichever fires first decides the result. Enum and value pickers delegate to view
 * models. Dialogs are built on AppServices.TopLevelActivity, so that activity has to be set before
 * a date or time picker opens.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Webkit;
using RenvaRex.Core;
using RenvaRex.Core.Converters.SubViewItemConverters;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Utilities.Helpers;
using Java.Time;
using MvvmCross;
using System;
using System.Linq;
using System.Threading.Tasks;
using static Android.App.DatePickerDialog;

namespace RenvaRex.Droid.Services
{
	public class CommonPickers : ICommonPickers
	{
		/// <summary>
		/// Supplies the user's time-format preference, which decides whether the time picker runs
		/// in 24-hour mode.
		/// </summary>
		IPreferences _preferences;

		public CommonPickers(IPreferences preferences)
		{
			_preferences = preferences;
		}

		public Task<DateTime?> SelectDateAsync(string title, DateTime? defaultDateTime, DateTime? minDate = null, DateTime? maxDate = null)
		{
			var tcs = new TaskCompletionSource<DateTime?>();

			var onDatesetListener = new OnDateSetListener(tcs);
			// Without a default the picker opens on today's date.
			var dateTime = defaultDateTime.HasValue ? defaultDateTime.Value : DateTime.Now.Date;

			// Android's date picker counts months from zero, so the month is lowered by one here:
			// for March, Month 3 becomes 2, and OnDateSet adds the one back.
			var dialog = new DatePickerDialogFixedNougatSpinner(AppServices.TopLevelActivity, 16973935, onDatesetListener, dateTime.Year, dateTime.Month - 1, dateTime.Day);

			// TrySetResult is used because the listener may already have completed the task; the
			// first result wins and later ones are ignored.
			dialog.CancelEvent += (object sender, EventArgs e) =>
			{
				tcs.TrySetResult(null);
			};

			try
			{
				if (minDate.HasValue)
				{
					// The picker's bounds take milliseconds since the Unix epoch, so the UTC
					// Epoch() value is scaled by 1000.
					dialog.DatePicker.MinDate = minDate.Value.ToUniversalTime().Epoch() * 1000;
				}
				// With no maxDate the upper bound is the current UTC instant, so future dates
				// cannot be picked.
				dialog.DatePicker.MaxDate = maxDate.HasValue
					? (long)((((DateTime)maxDate).ToUniversalTime().Epoch()) * 1000)
					: (long)(((DateTime.UtcNow).Epoch()) * 1000);
			}
			catch (Exception e)
			{
				// A failure while setting either bound is only logged, and the dialog still opens.
				RenvaRexLogger.Instance.Exception(e);
			}

			dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.White));

			dialog.Show();

			return tcs.Task;
		}

		public Task<DateTime?> SelectDateTimeAsync(string title, DateTime? defaultDateTime)
		{
			throw new NotImplementedException();
		}

		public Task<double?> SelectDepth(IPreferencesModel preferences, string title, double? depth)
		{
			var viewModel = new ValuePickerViewModel<double?>();
			return viewModel.ShowDepthPickerAsync(preferences, title, depth);
		}

		public Task<SubViewItemOption> SelectEnum<T>(int? defaultSelection, string title)
		{
			var options = EnumOptionsConverter.GetOptions<T>();
			// Matches the option whose range Min ≤ value < Max holds the default, or whose Id
			// equals it. With ranges [0,10) and [10,20) and a default of 12, the second option
			// matches. A null default makes the range comparisons false.
			var selectedOption = options.Where(c => c.Min <= defaultSelection && c.Max > defaultSelection || c.Id == defaultSelection)?.FirstOrDefault();
			// The view model receives a 1-based position, so the second option gives 2; no match
			// leaves it null.
			int? selectionIndex = selectedOption == null ? null : (int?)options.IndexOf(selectedOption) + 1;
			var viewModel = new EnumOptionViewModel(options, selectionIndex, title);

			return viewModel.ShowPickerAsync();
		}

		public Task<TimeSpan?> SelectTimeAsync(string title, TimeSpan? defaultTime)
		{
			var tcs = new TaskCompletionSource<TimeSpan?>();

			var onTimesetListener = new OnTimeSetListener(tcs);

			// Without a default the picker starts at the current local time; seconds are dropped,
			// since only hours and minutes are passed on.
			TimeSpan 	originalValue 	= defaultTime.HasValue ? defaultTime.Value : DateTime.Now.TimeOfDay;

			// The last argument turns on 24-hour mode only when the user's preference is
			// TwentyFourHour.
			var dialog = new Android.App.TimePickerDialog(AppServices.TopLevelActivity,
			16973935, //This is mandotory in Android to disable anim theme (http://stackoverflow.com/questions/31576874/prevent-wheel-animation-load-while-using-timepicketdialog-in-android)
			onTimesetListener,
			originalValue.Hours,
			originalValue.Minutes,
			_preferences.UserPreferences.TimeFormat.Id == TimeFormat.TwentyFourHour);

			dialog.CancelEvent += (object sender, EventArgs e) =>
			{
				tcs.TrySetResult(null);
			};

			dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.White));
			dialog.Show();
			return tcs.Task;
		}

		public Task<double?> SelectSize(IPreferencesModel preferences, string title, double? size)
		{
			var viewModel = new ValuePickerViewModel<double?>();
			// Size is picked as a Length entry with no metadata; SelectWeight does the same with
			// the Weight entry type.
			return viewModel.ShowPickerAsync(preferences, title, PostMetaData.EntryTypes.Length, size, null);
		}

		public Task<double?> SelectWeight(IPreferencesModel preferences, string title, double? weigth)
		{
			var viewModel = new ValuePickerViewModel<double?>();
			return viewModel.ShowPickerAsync(preferences, title, PostMetaData.EntryTypes.Weight, weigth, null);
		}

		public Task<SubViewItemOption> SelectEnum<T>(float? defaultSelection, string title) where T : struct
		{
			var options = EnumOptionsConverter.GetOptions<T>();
			// Unlike the int overload, only the range test applies here, with no Id match.
			var selectedOption = options.Where(c => c.Min <= defaultSelection && c.Max > defaultSelection)?.FirstOrDefault();
			int? selectionIndex = selectedOption == null ? null : (int?)options.IndexOf(selectedOption) + 1;
			var viewModel = new EnumOptionViewModel(options, selectionIndex, title);

			return viewModel.ShowPickerAsync();
		}

		public Task<T> SelectEntry<T>(IPreferencesModel preferences, string title, T currentValue, PostMetaData metadata)
		{
			var viewModel = new ValuePickerViewModel<T>();
			// metadata must not be null, since its EntryType is read before the picker opens; the
			// metadata is also passed on to the view model.
			return viewModel.ShowPickerAsync(preferences, title, metadata.EntryType, currentValue, metadata);
		}
	}

	/// <summary>
	/// Bridges the Android time-set callback to a TaskCompletionSource, which completes once with
	/// the chosen time, or with null when OnDismiss runs first.
	/// </summary>
	public class OnTimeSetListener : Java.Lang.Object, Android.App.TimePickerDialog.IOnTimeSetListener, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, Android.Content.IDialogInterfaceOnDismissListener
	{
		TaskCompletionSource<TimeSpan?> _tcs;

		public OnTimeSetListener(TaskCompletionSource<TimeSpan?> tcs)
		{
			_tcs = tcs;
		}
		public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
		{
			// The lock, together with clearing _tcs after completion, lets only the first callback
			// act; any later set or dismiss finds null and does nothing.
			lock (this)
			{
				// Seconds are always zero, so 14:05 yields 14:05:00.
				TimeSpan result = new TimeSpan(hourOfDay, minute, 0);

				if (_tcs != null)
				{
					_tcs.TrySetResult(result);
					_tcs = null;
				}
			}
		}

		public void OnDismiss(Android.Content.IDialogInterface dialog)
		{
			lock (this)
			{
				if (_tcs != null)
				{
					_tcs.TrySetResult(null);
					_tcs = null;
				}
			}
		}
	}

	public class OnDateSetListener : Java.Lang.Object, Android.App.DatePickerDialog.IOnDateSetListener, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, Android.Content.IDialogInterfaceOnDismissListener
	{
		TaskCompletionSource<DateTime?> _tcs;

		public OnDateSetListener(TaskCompletionSource<DateTime?> tcs)
		{
			_tcs = tcs;
		}

		/// <summary>
		/// The date is built from the picker's zero-based month, so monthOfYear 0 gives January;
		/// the result has no time part and Unspecified kind.
		/// </summary>
		public void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			lock (this)
			{
				if (_tcs != null)
				{
					_tcs.TrySetResult(new DateTime(year, monthOfYear + 1, dayOfMonth));
					_tcs = null;
				}
			}
		}

		/// <summary>
		/// Completes a still-pending pick with null, the same result as cancelling.
		/// </summary>
		public void OnDismiss(Android.Content.IDialogInterface dialog)
		{
			lock (this)
			{
				if (_tcs != null)
				{
					_tcs.TrySetResult(null);
					_tcs = null;
				}
			}
		}
	}
}
