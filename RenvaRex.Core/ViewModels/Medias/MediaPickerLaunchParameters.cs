/*
 * Carries the options a media picker is launched with: the mode flags, post type and ids, already
 * chosen media, what may be added, and camera and aspect ratio choices. It can be turned into JSON
 * and back through the app's IJsonService resolved from the MvvmCross container. Clone gives a
 * copy whose media list can be changed without touching the original's list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using MvvmCross;

namespace RenvaRex.Core.ViewModels.Medias
{
    public class MediaPickerLaunchParameters
    {
        bool _launchedAsPicker;
        bool _launcedToEditPix;

        public bool LaunchedToEditPix { get => _launcedToEditPix; set => _launcedToEditPix = value; }
        public bool LaunchedAsPicker { get => _launchedAsPicker; set => _launchedAsPicker = value; }
        public AddPostTypes PostType { get; set; }
        public string Id { get; set; }
        public string GroupId { get; set; }
        public List<Media> MediaItems { get; set; }
        public bool CanAddPhoto { get; set; }
        public bool CanAddVideo { get; set; }
        public int MaxPhotos { get; set; }
        public AspectRatio AspectRatio { get; set; }
        public bool AutoOpenCamera { get; set; }

        public string ToJSON()
        {
            // With TypeNameHandling.Auto, Newtonsoft.Json writes a type name only where a value's
            // runtime type differs from its declared type, so such values come back as the same
            // types; Deserialize uses the same setting to read them.
            var json = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            };

            return Mvx.IoCProvider.Resolve<IJsonService>().SerializeObject(this, json);
        }

        static public MediaPickerLaunchParameters Deserialize(string json)
        {
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            };

            return Mvx.IoCProvider.Resolve<IJsonService>().DeserializeObject<MediaPickerLaunchParameters>(json, jsonSerializerSettings);
        }

        /// <summary>
        /// MediaItems is copied into a new list holding the same Media objects, so adding or
        /// removing items in the clone leaves the original list unchanged; a null MediaItems makes
        /// the List constructor throw.
        /// </summary>
        public MediaPickerLaunchParameters Clone()
        {
            return new MediaPickerLaunchParameters
            {
                LaunchedToEditPix = LaunchedToEditPix,
                LaunchedAsPicker = LaunchedAsPicker,
                PostType = PostType,
                Id = Id,
                GroupId = GroupId,
                MediaItems = new List<Media>(MediaItems),
                CanAddPhoto = CanAddPhoto,
                AspectRatio = AspectRatio,
                AutoOpenCamera = AutoOpenCamera,
                CanAddVideo = CanAddVideo,
                MaxPhotos = MaxPhotos,
            };
        }
    }

}
