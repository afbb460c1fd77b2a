// The lab: one Node process holding, on loopback only, the stand-ins for the world outside
// Inspector 2 Installer:
//   https://localhost:LAB_HTTPS_PORT/ws/...  the vendor's account web service (soap.js)
//   https://localhost:LAB_HTTPS_PORT/...     the vendor's download site (site.js)
//   http://127.0.0.1:LAB_S3_PORT             the vendor's S3 bucket (bucket.js, s3rver)
//   http://127.0.0.1:LAB_PS_PORT             control: POST /ps (PowerShell for the Hyper-V host and
//                                            the vCenter, hosts.js), POST /reset (all stand-ins)
//   <appliance ip>:22                        the appliance VMs over SSH (appliance.js)
// Start: node stubs/lab   (prints "lab ready" once everything listens)
'use strict';
const fs = require('fs');
const http = require('http');
const https = require('https');
const path = require('path');
const { execFileSync } = require('child_process');

function loadHosts() {
  try {
    return require('./hosts');
  } catch (e) {
    if (e.code !== 'MODULE_NOT_FOUND' || !e.message.includes("'./hosts'")) throw e;
    console.error('lab: hosts.js is missing; PowerShell requests will fail');
    return { reset: async () => {}, ps: async () => ({ output: [], errors: ['hosts.js is missing in the lab'] }) };
  }
}

const lab = {
  dir: __dirname,
  stateDir: path.resolve(process.env.LAB_STATE || path.join(__dirname, 'state')),
  httpsPort: Number(process.env.LAB_HTTPS_PORT || 8443),
  psPort: Number(process.env.LAB_PS_PORT || 8444),
  s3Port: Number(process.env.LAB_S3_PORT || 4569),
  appliance: require('./appliance'),
  hosts: loadHosts(),
  soap: require('./soap'),
  site: require('./site'),
  bucket: require('./bucket'),
};

// The state folder is wiped at start; only a folder the lab made (marked) or an empty one.
function freshStateDir() {
  const marker = path.join(lab.stateDir, '.lab-state');
  if (fs.existsSync(lab.stateDir) && fs.readdirSync(lab.stateDir).length && !fs.existsSync(marker)) {
    throw new Error('LAB_STATE ' + lab.stateDir + ' is not empty and was not made by the lab; not wiping it');
  }
  fs.rmSync(lab.stateDir, { recursive: true, force: true });
  fs.mkdirSync(lab.stateDir, { recursive: true });
  fs.writeFileSync(marker, 'state of the lab (stubs/lab); wiped at every start\n');
}

// A self-signed certificate for localhost, trusted for Mono with cert-sync.
function makeCert() {
  const key = path.join(lab.stateDir, 'key.pem');
  const cert = path.join(lab.stateDir, 'cert.pem');
  execFileSync('openssl', ['req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-keyout', key, '-out', cert,
    '-days', '365', '-subj', '/CN=localhost', '-addext', 'subjectAltName=DNS:localhost'], { stdio: 'ignore' });
  try {
    // Twice: when a certificate of an earlier start (same subject) is in Mono's store, the first
    // run takes it away but leaves the new one out; the second run adds the new one.
    for (let i = 0; i < 2; i++) execFileSync('cert-sync', ['--user', cert], { stdio: ['ignore', 'ignore', 'inherit'] });
  } catch (e) {
    console.error('lab: cert-sync failed or is missing (' + e.message.split('\n')[0] + '); Mono will not trust the certificate');
  }
  return { key: fs.readFileSync(key), cert: fs.readFileSync(cert) };
}

function readBody(req) {
  return new Promise((resolve, reject) => {
    const chunks = [];
    req.on('data', c => chunks.push(c));
    req.on('end', () => resolve(Buffer.concat(chunks).toString('utf8')));
    req.on('error', reject);
  });
}

function sendJson(res, status, value) {
  const body = Buffer.from(JSON.stringify(value));
  res.writeHead(status, { 'Content-Type': 'application/json', 'Content-Length': body.length });
  res.end(body);
}

async function resetAll(opts) {
  for (const m of [lab.bucket, lab.site, lab.soap, lab.appliance, lab.hosts]) await m.reset(lab, opts);
}

async function control(req, res) {
  try {
    if (req.method === 'POST' && req.url === '/ps') {
      const script = await readBody(req);
      let result;
      try {
        result = await lab.hosts.ps(lab, req.headers['x-session'] || '', script);
      } catch (e) {
        result = { output: [], errors: [e.message] };
      }
      return sendJson(res, 200, { output: result.output || [], errors: result.errors || [] });
    }
    if (req.method === 'POST' && req.url === '/reset') {
      const text = (await readBody(req)).trim();
      await resetAll(text ? JSON.parse(text) : {});
      return sendJson(res, 200, {});
    }
    sendJson(res, 404, { error: 'unknown: ' + req.method + ' ' + req.url });
  } catch (e) {
    sendJson(res, 500, { error: e.message });
  }
}

function web(req, res) {
  const handler = req.url.startsWith('/ws/') ? lab.soap : lab.site;
  Promise.resolve(handler.handle(lab, req, res)).catch(e => {
    console.error('lab: ' + req.method + ' ' + req.url + ': ' + e.message);
    if (!res.headersSent) res.writeHead(500, { 'Content-Type': 'text/plain' });
    res.end(e.message + '\n');
  });
}

function listen(server, port, host) {
  return new Promise((resolve, reject) => {
    server.once('error', reject);
    server.listen(port, host, resolve);
  });
}

async function main() {
  freshStateDir();
  const tls = makeCert();
  lab.soap.reset(lab, {});
  lab.site.reset(lab, {});
  await lab.bucket.start(lab);
  // "localhost": on 127.0.0.1, and on ::1 too where the machine has IPv6 loopback
  await listen(https.createServer(tls, web), lab.httpsPort, '127.0.0.1');
  await listen(https.createServer(tls, web), lab.httpsPort, '::1').catch(() => {});
  await listen(http.createServer(control), lab.psPort, '127.0.0.1');
  await lab.appliance.start(lab);
  await lab.hosts.reset(lab, {});
  console.log('lab ready');
}

function stop() {
  lab.appliance.stop();
  process.exit(0);
}
process.on('SIGTERM', stop);
process.on('SIGINT', stop);

main().catch(e => {
  console.error('lab: ' + e.stack);
  process.exit(1);
});
