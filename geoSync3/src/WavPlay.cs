using System;
using System.IO;

namespace geoSync3
{
    /// <summary>
    /// Plays sound files through PlaySound (System.Media.SoundPlayer in place of CoreDll.dll's).
    /// </summary>
    public class WavPlay
    {
        // SND 열거형(enum)을 이용해, PlaySound API의 dwFlags 라는 부분에 전달할 플래그 값을 이용하기
        // 쉽게 할 수 있어요
        public enum SND
        {
            SND_SYNC        =  0,       // 동기 재생
            SND_ASYNC       =  0x1,     // 비동기 재생
            SND_NODEFAULT   =  0x2,     // 사운드가 없을 때 기본 사운드를 재생하지 않음
            SND_MEMORY      =  0x4,     // 리소스 파일을 재생하기 위해 메모리를 관리
            SND_LOOP        =  0x8,     // 반복 재생
            SND_NOSTOP      =  0x10,    // 사운드가 재생 중일때 더 이상 사운드를 재생하지 않는다
            SND_NOWAIT      =  0x2000,  // 장치를 사용할 수 없다면 드라이버는 return
            SND_ALIAS       =  0x10000, // 3 번째 인자는 시스템 등록정보 또는 win.ini 에 있는 별명을 의미한다
            SND_ALIAS_ID    =  0x110000,// 3 번재 인자는 WAVE_RESOURCE_ALIAS 별명이다
            SND_FILENAME    =  0x20000, // 3 번째 인자는 파일이름을 지정한다
            SND_RESOURCE    =  0x40004, // 3 번째 인자는 리소스 결과를 지정한다
            SND_PURGE       =  0x40,    // 재생 목록를 정리하고 반복하고 있는 사운드들을 중지합니다
            SND_APPLICATION =  0x80
        };

        private static readonly System.Media.SoundPlayer player = new System.Media.SoundPlayer();
        // Linux has a sound device when ALSA lists a playback device (Mono's SoundPlayer plays through ALSA).
        private static readonly bool noDevice = Environment.OSVersion.Platform == PlatformID.Unix && !(Directory.Exists("/dev/snd") && Directory.GetFiles("/dev/snd", "pcmC*p").Length > 0);

        /// <summary>
        /// PlaySound API 를 이용하여 파일을 재생시킵니다.
        /// </summary>
        /// <param name="pszSound">재생할 파일의 전체 경로를 포함한 파일명을 입력합니다</param>
        /// <param name="hmod">실행 파일을 앱에서 등록한다면 실행 파일의 핸들 주소를 입력합니다.<br />실행 파일을 앱에서 등록하지 않는 다면 0으로 입력</param>
        /// <param name="falgs">
        /// SND_SYNC 0 : 동기 재생<br />
        /// SND_ASYNC 0x1 : plays asynchronously 비동기 재생<br />
        /// SND_NODEFAULT 0x2 : silence not default, if sound not found<br />
        /// SND_MEMORY 0x4 : pszSound points to a memory file 리소스(resource) 파일을 재생하려면 메모리를 관리<br />
        /// SND_LOOP 0x8 : loop the sound until next sndPlaySound call, must also specify the <br />
        /// SND_NOSTOP 0x10 : don't stop any currently playing sound, wave : 사운드가 재생중일때 더 이상 사운드를 재생하지 않는다<br />
        /// SND_NOWAIT 0x2000 : don't wait if the driver is busy, 장치 사용이 아닐경우 return <br />
        /// SND_ALIAS 0x10000 : 3째 인자 값은 시스템 등록 정보(registry) 또는 win.ini에 있는 별명(alias) 입니다<br />
        /// SND_ALIAS_ID 0x110000 : 3째 인자 값은 WAVE_RESOURCE_ALIAS 별명 입니다<br />
        /// SND_FILENAME 0x20000 : 3째 인자 값은 파일이름을 지정<br />
        /// SND_RESOURCE 0x40004 : 3째 인자 값은 리소스 클래스(class/Resource) 입니다<br />
        /// SND_PURGE 0x40 : purge non-static events for task : 재생 목록을 정리하고 반복하고 있는 사운드 중지, 그리고 다른 사운드가 재생중인 장치에 보내지는 사운드 알림도 중지 시킨다<br />
        /// SND_APPLICATION 0x80 : look for application specific association
        /// </param>
        private static int PlaySound(String pszSound, int hmod, int falgs)
        {
            // The device's PlaySound, done by SoundPlayer: a file is played, null stops, an alias is not played,
            // and with SND_NOWAIT nothing is played when there is no sound device.
            player.Stop();
            if (pszSound == null || (falgs & (int)SND.SND_FILENAME) == 0) return 0;
            player.SoundLocation = pszSound;
            if ((falgs & (int)SND.SND_NOWAIT) != 0 && noDevice) return 0;
            player.Play();
            return 1;
        }

        public WavPlay() { }       
        
        /// <summary>
        /// 파일을 비동기로 재생 시킴
        /// </summary>
        /// <param name="pszSound">파일 이름을 포함한 파일 경로</param>
        public void PlaySound(String pszSound)
        {
            if (File.Exists(pszSound))
            {
                //파일 이름, 비 동기, 장치 사용 중이면 대기하지 않음
                PlaySound(pszSound, 0, 139265);
            }
            else//파일이 없을 경우
            {
                // With a null sound and the same flags, no file is played.
                PlaySound(null, 0, 139265);
            }
        }
        public void PlaySoundEvent(String pszSound)
        {
            // 73729 is 0x12001, the sum of SND_ALIAS, SND_NOWAIT and SND_ASYNC, so the argument is
            // read as a sound alias rather than a file path, and the file check is skipped.
            PlaySound(pszSound, 0, 73729);
        }
    }


}
