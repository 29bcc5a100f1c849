/*
 * A thin front for GameSound: a SoundType plays the clip named after the enum value, and turning
 * sound on or off sets the global listener volume to 1 or 0.
 */
using UnityEngine;

namespace gungame
{
    public class SoundManager
    {
        public SoundManager() { }

        public void playSound(string name)
        {
            GameSound.Play(name);
        }

        public void playSound(SoundType type)
        {
            // Concatenation gives the enum's name, so each SoundType needs a clip of that name
            // under Sounds.
            GameSound.Play(type + "");
        }

        public void playButtonDefault()
        {
            GameSound.Play(SoundType.Click.ToString());
        }

        public void update(float timeStep)
        {
   
        }

        public void setEnabled(bool enabledSound)
        {
            AudioListener.volume = enabledSound ? 1 : 0;
        }

        public bool getEnabled()
        {
            return true;
        }
    }
}
