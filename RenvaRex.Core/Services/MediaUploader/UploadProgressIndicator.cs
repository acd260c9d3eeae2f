using System;
using MvvmCross.Base;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.MediaUploader;

/// <summary>
/// Keeps the upload's media and progress and shows them on the view the platform gives, on the
/// main thread. A view given later gets the current values when it is shown.
/// </summary>
public abstract class UploadProgressIndicator : IUploadProgressIndicator
{
    private readonly ILog _log;
    private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;
    private Media _photo;
    private float? _progress;

    protected UploadProgressIndicator(ILog log, IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
    {
        _log = log;
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    /// <summary>
    /// The view that shows the upload now.
    /// </summary>
    protected abstract IUploadProgressIndicatorView GetUploadProgressIndicatorView();

    public Media Photo
    {
        get => _photo;
        set
        {
            _photo = value;
            OnView(view => view.Photo = value);
        }
    }

    public float? Progress
    {
        get => _progress;
        set
        {
            _progress = value;
            OnView(view => view.Progress = value);
        }
    }

    public void Show()
    {
        OnView(view =>
        {
            view.Photo = _photo;
            view.Progress = _progress;
            view.Show();
        });
    }

    public void Hide()
    {
        OnView(view => view.Hide());
    }

    private void OnView(Action<IUploadProgressIndicatorView> action)
    {
        _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
        {
            try
            {
                action(GetUploadProgressIndicatorView());
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        });
    }
}
