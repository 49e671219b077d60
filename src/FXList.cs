/*
 * Four settable lists: sound types, sound names, particle emitter types and emitter names. They
 * have no initializer, so each stays null until assigned.
 */
using System.Collections.Generic;

namespace NextWar
{
	public class FXList
	{
		public List<SoundType> SoundList
		{
			get;
			set;
		}
		public List<string> SoundNameList
		{
			get;
			set;
		}
		public List<ParticleEmitterType> ParticleEmitterList
		{
			get;
			set;
		}
		public List<string> ParticleEmitterNameList
		{
			get;
			set;
		}
	}
}
