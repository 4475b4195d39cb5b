/* Stand-in for the AVI writing helper IdeaAvi32.dll: writes uncompressed DIB frames (8-bit with
   palette, 24- or 32-bit) to an AVI file through libavformat. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <libavformat/avformat.h>

typedef struct {
    uint32_t biSize;
    int32_t biWidth, biHeight;
    uint16_t biPlanes, biBitCount;
    uint32_t biCompression, biSizeImage;
    int32_t biXPelsPerMeter, biYPelsPerMeter;
    uint32_t biClrUsed, biClrImportant;
} BITMAPINFOHEADER;

static AVFormatContext *oc;

int SetCallback(void *pCallback, void *pCallbackContext) { return 1; }
int SetCodec(const char *szCodecName) { return 1; }
int SetOptions(void *pIdeaAVIOptions) { return 1; }

/* dwFrameRate is in 1/100 frames per second; rows are top-down, as the caller's positive biHeight says. */
int OpenAviFile(const char *szFileName, const BITMAPINFOHEADER *bi, uint32_t dwFrameRate)
{
    char name[4096], *p;
    AVStream *st;

    snprintf(name, sizeof name, "%s", szFileName);
    for (p = name; *p; p++)
        if (*p == '\\')
            *p = '/';
    if (avformat_alloc_output_context2(&oc, NULL, "avi", name) < 0)
        return 0;
    st = avformat_new_stream(oc, NULL);
    st->time_base = (AVRational){ 100, dwFrameRate };
    st->codecpar->codec_type = AVMEDIA_TYPE_VIDEO;
    st->codecpar->codec_id = AV_CODEC_ID_RAWVIDEO;
    st->codecpar->width = bi->biWidth;
    st->codecpar->height = bi->biHeight;
    st->codecpar->bits_per_coded_sample = bi->biBitCount;
    st->codecpar->format = bi->biBitCount == 8 ? AV_PIX_FMT_PAL8 : bi->biBitCount == 24 ? AV_PIX_FMT_BGR24 : AV_PIX_FMT_BGRA;
    if (bi->biBitCount == 8) {
        /* the 256 RGBQUADs after the header go into the file's format header as the palette */
        st->codecpar->extradata = av_mallocz(1024 + AV_INPUT_BUFFER_PADDING_SIZE);
        memcpy(st->codecpar->extradata, (const uint8_t *)bi + bi->biSize, 1024);
        st->codecpar->extradata_size = 1024;
    }
    if (avio_open(&oc->pb, name, AVIO_FLAG_WRITE) < 0 || avformat_write_header(oc, NULL) < 0) {
        avio_closep(&oc->pb);
        avformat_free_context(oc);
        oc = NULL;
        return 0;
    }
    return 1;
}

/* nFrameNum is the frame's index in the file; skipped numbers become empty frames. */
int AddFrame(const BITMAPINFOHEADER *bi, void *pBuffer, int nFrameNum)
{
    AVPacket *pkt;
    int ret;

    if (!oc)
        return 0;
    pkt = av_packet_alloc();
    pkt->data = pBuffer;
    pkt->size = bi->biSizeImage;
    pkt->pts = pkt->dts = nFrameNum;
    pkt->flags = AV_PKT_FLAG_KEY;
    ret = av_write_frame(oc, pkt);
    av_packet_free(&pkt);
    return ret >= 0;
}

void CloseAviFile(void)
{
    if (!oc)
        return;
    av_write_trailer(oc);
    avio_closep(&oc->pb);
    avformat_free_context(oc);
    oc = NULL;
}
