/*
 * A fluent builder: each Add method returns the builder so calls chain, and Build returns nothing,
 * so it ends the chain.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public interface ILocalSuggestionsBuilder
{
	ILocalSuggestionsBuilder AddFromIdentiy(string handle, FAEntity entity);
	ILocalSuggestionsBuilder AddFromIdentiy(FAEntity entity);
	ILocalSuggestionsBuilder AddFromIdenties(IEnumerable<FAEntity> mentions);
	void Build();
}
