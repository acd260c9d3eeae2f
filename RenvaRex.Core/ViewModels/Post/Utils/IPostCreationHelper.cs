/*
 * Post creation helpers: getting a post's date and time asynchronously, reducing recognition
 * results to unique species, detecting weather for a catch, and setting a post's location info.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Fishial;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IPostCreationHelper
{
    Task<DateTime> GetPostDateTime(PostBase post);
    IEnumerable<FishSpeciesRecognized> GetUniqueRecognizedSpecies(FishSpeciesRecognitionResult fishSpeciesRecognitionResult);
    Task DetectWeatherAsync(Catch post);
    Task SetLocationInfoAsync(PostBase post);
}
