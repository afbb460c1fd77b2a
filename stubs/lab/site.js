// Stand-in for the vendor's download site (production "download/", "alpha/", "beta/"), served on the
// lab's HTTPS server. Each site folder holds the bundle checksums, computed on every request from the
// bundles the bucket (bucket.js) holds now, by the rule of NdChkSum.GetChksum(file, 2000). The
// production folder also holds the installer's version file and the installer itself (update notice).
'use strict';
const crypto = require('crypto');
const fs = require('fs');

const SITES = ['alpha', 'beta', 'download'];
const CHKSUMS = {
  'Inspector2-HyperV.chksum': 'download/Inspector2-HyperV.zip',
  'Inspector2-VMware.chksum': 'download/Inspector2-VMware.ova',
};

let installerVersion = process.env.LAB_INSTALLER_VERSION || '1.0.0';

// NdChkSum.GetChksum(file, 2000): MD5 of the whole file when shorter than 2000 bytes, else of a
// 2000-byte buffer holding the first 1000 and the last 1000 bytes.
function chksum(bytes) {
  const sample = bytes.length < 2000
    ? bytes
    : Buffer.concat([bytes.subarray(0, 1000), bytes.subarray(bytes.length - 1000)]);
  return crypto.createHash('md5').update(sample).digest('hex');
}

function installerBytes() {
  if (process.env.LAB_INSTALLER_FILE) return fs.readFileSync(process.env.LAB_INSTALLER_FILE);
  return Buffer.from('Stand-in for NetworkDetectiveApplianceSetup.exe, version ' + installerVersion + '\n');
}

function reset(lab, opts) {
  installerVersion = (opts && opts.installerVersion) || process.env.LAB_INSTALLER_VERSION || '1.0.0';
}

async function handle(lab, req, res) {
  const send = (code, type, body) => {
    res.writeHead(code, { 'Content-Type': type, 'Content-Length': body.length });
    res.end(req.method === 'HEAD' ? undefined : body);
  };
  const [, site, file, extra] = decodeURIComponent(new URL(req.url, 'https://localhost').pathname).split('/');
  if ((req.method === 'GET' || req.method === 'HEAD') && SITES.includes(site) && extra === undefined) {
    if (CHKSUMS[file]) {
      const bytes = await lab.bucket.read(CHKSUMS[file]);
      if (bytes) return send(200, 'text/plain', Buffer.from(chksum(bytes)));
    } else if (site === 'download' && file === 'NetworkDetectiveApplianceSetup.txt') {
      return send(200, 'text/plain', Buffer.from('version: ' + installerVersion));
    } else if (site === 'download' && file === 'NetworkDetectiveApplianceSetup.exe') {
      return send(200, 'application/octet-stream', installerBytes());
    }
  }
  send(404, 'text/plain', Buffer.from('Not found\n'));
}

module.exports = { reset, handle, chksum };
